/*
 * Pairs a string key with a parameter list that starts empty, so items can be added without a null
 * check.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 线程间传递消息时的数据类型
/// </summary>
public class ThreadEvent
{
    public string Key;

    public List<Object> evParams = new List<Object>();
}

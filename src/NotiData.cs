/*
 * Pairs an event name with one parameter object.
 */
using System;

public class NotiData
{
    public string evName;
    public Object evParam;

    public NotiData(string name, Object param)
    {
        evName = name;
        evParam = param;
    }
}

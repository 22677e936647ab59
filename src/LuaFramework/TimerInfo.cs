/*
 * Holds the state of one timer: its tick count, stop and delete flags, and the target object and
 * class name it belongs to.
 */
using System;
using UnityEngine;

namespace LuaFramework
{
    public class TimerInfo
    {
        public long tick;
        public bool stop;
        public bool delete;
        public UnityEngine.Object target;
        public string className;

        public TimerInfo(string className,UnityEngine.Object target)
        {
            this.className = className;
            this.target = target;
            this.delete = false;
        }
    }
}

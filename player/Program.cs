// The start: does the engine's part and no more. It makes the first scene with one GameObject
// carrying Global and runs frames in real time (at Application.targetFrameRate, else 30 a second)
// until Application.Quit or the seconds given as the first command-line argument.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        double limit = args.Length > 0 ? double.Parse(args[0], CultureInfo.InvariantCulture) : double.PositiveInfinity;
        EngineHost.Reset();
        new GameObject("Global").AddComponent<Global>();
        var clock = Stopwatch.StartNew();
        double last = 0;
        while (!EngineHost.QuitRequested && last < limit)
        {
            double frame = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, last + frame - clock.Elapsed.TotalSeconds)));
            double now = clock.Elapsed.TotalSeconds;
            EngineHost.Step((float)(now - last));
            last = now;
        }
    }
}

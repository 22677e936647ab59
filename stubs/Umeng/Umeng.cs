// Stand-in for the Umeng analytics SDK's Unity plugin (Umeng.Analytics, Umeng.GA.PaySource). A plain stand-in:
// each report is kept in Analytics.Reports (for tests to read) and logged through UnityEngine.Debug.Log; nothing is sent.
using System.Collections.Generic;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<string> Reports = new List<string>();

        static void Report(string what)
        {
            Reports.Add(what);
            UnityEngine.Debug.Log("[Umeng stand-in] " + what);
        }

        public static void onPause() { Report("onPause"); }
        public static void onResume() { Report("onResume"); }
        public static void onKillProcess() { Report("onKillProcess"); }
    }

    public class GA : Analytics
    {
        public enum PaySource
        {
            AppStore = 1, 支付宝, 网银, 财付通, 移动, 联通, 电信, Paypal,
            Source9, Source10, Source11, Source12, Source13, Source14, Source15, Source16,
            Source17, Source18, Source19, Source20, 微信
        }
    }
}

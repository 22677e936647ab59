/*
 * Exposes the SDK version as a public static string.
 */
using UnityEngine;

namespace Together {
    public class TGSDKVersion {

        public static string TGSDKVERSION = "1.8.2";
    }
}

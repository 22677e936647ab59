using System.Text;
using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Paths, the channel id, logging and small helpers that the scripts share.
    /// </summary>
    public class Util
    {
        static int logState;
        static int channelID;

        /// <summary>
        /// The game's writable folder, ending in a slash.
        /// </summary>
        public static string DataPath
        {
            get { return Application.persistentDataPath + "/"; }
        }

        /// <summary>
        /// Where downloads are written before Complete moves them into place.
        /// </summary>
        public static string DownloadTempPath
        {
            get { return DataPath + "DownloadTemp/"; }
        }

        public static void SetChannelID(int id)
        {
            channelID = id;
        }

        public static int GetChannel()
        {
            return channelID;
        }

        /// <summary>
        /// Nonzero turns Log on; LogError always logs.
        /// </summary>
        public static void SetLogState(int state)
        {
            logState = state;
        }

        public static void Log(string str)
        {
            if (logState != 0) Debug.Log(str);
        }

        public static void LogError(string str)
        {
            Debug.LogError(str);
        }

        public static Sprite CreateSprite(Texture2D texture)
        {
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        /// <summary>
        /// Emoji are the characters outside the basic plane and the symbol blocks phones draw as pictures.
        /// </summary>
        static bool IsEmoji(string str, int i)
        {
            if (char.IsSurrogate(str, i)) return true;
            char c = str[i];
            return (c >= 0x2600 && c <= 0x27BF) || (c >= 0x2B00 && c <= 0x2BFF) || c == 0xFE0F || c == 0x200D || c == 0x20E3;
        }

        public static bool ContainEmoji(string str)
        {
            for (int i = 0; i < str.Length; i++)
            {
                if (IsEmoji(str, i)) return true;
            }
            return false;
        }

        public static string SubEmoji(string str)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < str.Length; i++)
            {
                if (!IsEmoji(str, i)) sb.Append(str[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Calls module.func in Lua and returns its results; null (logged) when Lua lacks it.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaManager luaMgr = LuaHelper.GetLuaManager();
            if (luaMgr == null) return null;
            return luaMgr.CallFunction(module + "." + func, args);
        }
    }
}

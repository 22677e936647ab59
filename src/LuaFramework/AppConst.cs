/*
 * Static, program-wide fields for the socket address, port and device id.
 */
namespace LuaFramework
{
    public class AppConst
    {
        public static string SocketAddress = string.Empty;
        public static int SocketPort = 0;
        public static string DeviceID = string.Empty;
    }
}

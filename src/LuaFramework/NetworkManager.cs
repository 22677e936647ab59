using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// Keeps the game's socket clients.
    /// </summary>
    public class NetworkManager : Manager
    {
        /// <summary>
        /// The socket clients whose connection is open.
        /// </summary>
        public int getClientCount()
        {
            return RenvoNor.SocketClientSync.ConnectedCount;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Net.Sockets;
using LuaFramework;
using UnityEngine;

namespace RenvoNor
{
    /// <summary>
    /// The game's synchronous socket client. A frame on the wire is a 4-byte big-endian length,
    /// then that many bytes: the message's 2-byte protocol id (high byte first) and its body.
    /// Tick, called each frame by its owner, reads what has arrived and dispatches each whole
    /// frame as KeyValuePair&lt;int, ByteBuffer&gt; (id, body) with NotiConst.DISPATCH_MESSAGE.
    /// </summary>
    public class SocketClientSync
    {
        // The clients with an open connection: what NetworkManager.getClientCount counts.
        static readonly List<SocketClientSync> connected = new List<SocketClientSync>();

        public static int ConnectedCount
        {
            get { return connected.Count; }
        }

        Socket socket;
        readonly List<byte> pending = new List<byte>();
        readonly byte[] readBuffer = new byte[8192];

        public void SendConnect(string host, int port)
        {
            Close();
            socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
            try
            {
                socket.Connect(host, port);
            }
            catch (SocketException e)
            {
                Debug.LogError("socket connect " + host + ":" + port + " failed: " + e.Message);
                Close();
                return;
            }
            connected.Add(this);
        }

        public bool GetConnect()
        {
            return connected.Contains(this);
        }

        public void SendMessage(ByteBuffer buffer)
        {
            byte[] body = buffer.ToBytes();
            byte[] frame = new byte[4 + body.Length];
            frame[0] = (byte)(body.Length >> 24);
            frame[1] = (byte)(body.Length >> 16);
            frame[2] = (byte)(body.Length >> 8);
            frame[3] = (byte)body.Length;
            Array.Copy(body, 0, frame, 4, body.Length);
            try
            {
                socket.Send(frame);
            }
            catch (SocketException e)
            {
                Debug.LogError("socket send failed: " + e.Message);
                Close();
            }
        }

        public void Tick()
        {
            if (!GetConnect()) return;
            bool closed = false;
            try
            {
                // Readable with nothing to read means the other side has closed.
                while (socket.Poll(0, SelectMode.SelectRead))
                {
                    int n = socket.Receive(readBuffer);
                    if (n == 0) { closed = true; break; }
                    for (int i = 0; i < n; i++) pending.Add(readBuffer[i]);
                }
            }
            catch (SocketException e)
            {
                Debug.LogError("socket receive failed: " + e.Message);
                closed = true;
            }
            while (pending.Count >= 4)
            {
                int length = (pending[0] << 24) | (pending[1] << 16) | (pending[2] << 8) | pending[3];
                if (pending.Count < 4 + length) break;
                int id = (pending[4] << 8) | pending[5];
                byte[] body = pending.GetRange(6, length - 2).ToArray();
                pending.RemoveRange(0, 4 + length);
                AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE,
                    new KeyValuePair<int, ByteBuffer>(id, new ByteBuffer(body)));
            }
            if (closed) Close();
        }

        public void Close()
        {
            connected.Remove(this);
            pending.Clear();
            if (socket != null) socket.Close();
            socket = null;
        }
    }
}

/*
 * Tests the game's TCP client against listeners opened on the loopback address. The server side
 * writes frames, SocketClientSync.Tick reads them, and the DISPATCH_MESSAGE command passes each
 * one to a Lua Network.OnSocket that records (cmd, buffer). NetTest's IMGUI buttons and the socket
 * panel are driven the same way. Every listener, accepted socket and client made here goes into a
 * list, so that Dispose can close them. SocketClientSync.ConnectedCount is static, which is why
 * Dispose keeps ticking until it falls back to zero. Frames are built by hand so that splitting
 * and joining can be controlled byte by byte.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using LuaFramework;
using RenvoNor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// NetTest's buttons over RenvoNor.SocketClientSync, frames from the server reaching Lua
// Network.OnSocket through SocketCommand, and the connection count. Servers are listeners on
// 127.0.0.1 started here.
public class SocketTests : IDisposable
{
    /// <summary>
    /// Server ends of accepted connections; Dispose closes these first so the clients see the close
    /// on their next Tick.
    /// </summary>
    readonly List<Socket> serverSockets = new List<Socket>();
    readonly List<TcpListener> listeners = new List<TcpListener>();
    readonly List<SocketClientSync> clients = new List<SocketClientSync>();

    public SocketTests()
    {
        EngineHost.Reset();
    }

    // Closes the server side and ticks every client until it has seen the close, so no open
    // client is left in the count.
    public void Dispose()
    {
        foreach (Socket s in serverSockets) s.Close();
        foreach (TcpListener l in listeners) l.Stop();
        // Until gives up after about two seconds, so a client that never sees the close cannot
        // hang Dispose.
        Until(() => { foreach (var c in clients) c.Tick(); EngineHost.Step(); return SocketClientSync.ConnectedCount == 0; });
    }

    TcpListener Listen(int port)
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        listeners.Add(l);
        return l;
    }

    Socket Accept(TcpListener l)
    {
        Socket s = l.AcceptSocket();
        // Without a timeout, ReadExactly would block forever if the client never sends; with 5000
        // ms the read throws instead.
        s.ReceiveTimeout = 5000;
        serverSockets.Add(s);
        return s;
    }

    static void Until(Func<bool> done)
    {
        // Polls at most 400 times, 5 ms apart, and returns without failing when time runs out;
        // callers assert afterwards.
        for (int i = 0; i < 400 && !done(); i++) Thread.Sleep(5);
    }

    static byte[] ReadExactly(Socket s, int n)
    {
        byte[] b = new byte[n];
        // Receive may return fewer bytes than asked for, so the loop keeps reading until n bytes
        // have arrived.
        for (int got = 0; got < n; ) got += s.Receive(b, got, n - got, SocketFlags.None);
        return b;
    }

    static byte[] Frame(int id, byte[] body)
    {
        // Frame layout: a 4-byte big-endian length that counts the 2-byte id plus the body, then
        // the id, then the body. Example: id 107 with a 10-byte body gives len 12 and 16 bytes: 00
        // 00 00 0C, 00 6B, body. Only the low 16 bits of id are written.
        int len = body.Length + 2;
        byte[] f = new byte[4 + len];
        f[0] = (byte)(len >> 24); f[1] = (byte)(len >> 16); f[2] = (byte)(len >> 8); f[3] = (byte)len;
        f[4] = (byte)(id >> 8); f[5] = (byte)id;
        Array.Copy(body, 0, f, 6, body.Length);
        return f;
    }

    static byte[] Text(string s)
    {
        // Bodies are written with the game's ByteBuffer.WriteString, so they can be compared byte
        // for byte with the ByteBuffer that Lua receives.
        ByteBuffer b = new ByteBuffer();
        b.WriteString(s);
        return b.ToBytes();
    }

    // ---- NetTest ----

    [Fact]
    public void NetTestConnectsThenSendsFramedRandomMessage()
    {
        // Listens on the fixed port that NetTest's connect button is expected to reach; Accept
        // below waits for that connection.
        TcpListener server = Listen(2012);
        new GameObject("net").AddComponent<NetTest>();
        EngineHost.Step();

        // Sending before connecting puts nothing on the wire, so no connection is pending on the
        // listener.
        GUILayout.Click("send message");
        EngineHost.Step();
        Assert.False(server.Pending());

        GUILayout.Click("connect");
        EngineHost.Step();
        Socket s = Accept(server);
        // A fresh NetworkManager reports 1, so getClientCount sees NetTest's client rather than
        // only clients of its own.
        Assert.Equal(1, new GameObject("GameXyFarmManager").AddComponent<NetworkManager>().getClientCount());

        GUILayout.Click("send message");
        EngineHost.Step();
        byte[] head = ReadExactly(s, 4);
        int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
        byte[] payload = ReadExactly(s, len);
        // The first two payload bytes are the message id (7). The next two give the text length,
        // which is len - 4. The UTF-8 text then carries package id 1 and 20 characters drawn from
        // A-H, J-Z and 1-9.
        Assert.Equal(new byte[] { 0, 7 }, new[] { payload[0], payload[1] });
        Assert.Equal(len - 4, (payload[2] << 8) | payload[3]);
        string text = Encoding.UTF8.GetString(payload, 4, len - 4);
        Assert.Matches(new Regex("^client send package id = 1   random message:[A-HJ-Z1-9]{20}$"), text);
        Assert.Empty(EngineHost.Exceptions);
    }

    // ---- receiving ----

    const string NetworkLua = @"
Network = { got = {} }
function Network.OnSocket(cmd, buffer) table.insert(Network.got, { cmd, buffer }) end
function Network.Count() return #Network.got end
function Network.Got(i) return Network.got[i][1], Network.got[i][2] end
";

    // The Lua state with Network.OnSocket, SocketCommand registered as StartUpCommand does, and a
    // client connected to a new listener; returns the server's side.
    Socket StartReceiving(out SocketClientSync client)
    {
        LuaTestHost.Start(NetworkLua);
        AppFacade.Instance.RegisterCommand(NotiConst.DISPATCH_MESSAGE, typeof(SocketCommand));
        // Port 0 lets the system choose a free port, which is read back from LocalEndpoint for the
        // client.
        TcpListener server = Listen(0);
        client = new SocketClientSync();
        clients.Add(client);
        client.SendConnect("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
        return Accept(server);
    }

    static long LuaCount()
    {
        // Lua integers come back as long, so the count is cast to long rather than int.
        return (long)Util.CallMethod("Network", "Count")[0];
    }

    static void TickUntil(SocketClientSync c, int count)
    {
        // Each Tick reads from the socket and dispatches complete frames to Lua; polling stops
        // once Lua holds count entries or time runs out.
        Until(() => { c.Tick(); return LuaCount() >= count; });
    }

    static void AssertGot(int i, int id, byte[] body)
    {
        // Network.got is a Lua table, so i counts from 1; the id arrives as a long and the body as
        // a ByteBuffer.
        object[] got = Util.CallMethod("Network", "Got", i);
        Assert.Equal((long)id, got[0]);
        Assert.Equal(body, Assert.IsType<ByteBuffer>(got[1]).ToBytes());
    }

    [Fact]
    public void FrameFromServerReachesLuaOnSocketThroughSocketCommand()
    {
        SocketClientSync c;
        Socket s = StartReceiving(out c);
        byte[] body = Text("farm 107");

        s.Send(Frame(107, body));
        TickUntil(c, 1);

        Assert.Equal(1L, LuaCount());
        AssertGot(1, 107, body);
    }

    [Fact]
    public void SplitAndJoinedFramesAreDispatchedWholeInOrder()
    {
        SocketClientSync c;
        Socket s = StartReceiving(out c);
        byte[] a = Frame(0x1234, Text("first")), b = Frame(633, new byte[0]);
        // Worked split: the first send carries only a's 4 length bytes and the first id byte. rest
        // carries the remainder of a joined to the whole of b, which is 6 bytes because its body
        // is empty and len is 2.
        byte[] rest = new byte[a.Length - 5 + b.Length];
        Array.Copy(a, 5, rest, 0, a.Length - 5);
        Array.Copy(b, 0, rest, a.Length - 5, b.Length);

        s.Send(a, 5, SocketFlags.None);
        // Ten ticks on the partial frame must dispatch nothing, so a frame is held back until all
        // len bytes have arrived.
        for (int i = 0; i < 10; i++) { Thread.Sleep(5); c.Tick(); }
        Assert.Equal(0L, LuaCount());

        s.Send(rest);
        TickUntil(c, 2);
        AssertGot(1, 0x1234, Text("first"));
        AssertGot(2, 633, new byte[0]);
    }

    [Fact]
    public void FrameSentJustBeforeCloseIsDispatchedThenClientCountsAsClosed()
    {
        SocketClientSync c;
        Socket s = StartReceiving(out c);
        Assert.True(c.GetConnect());

        // The frame is sent and the socket closed at once, and the client must still dispatch the
        // frame before GetConnect turns false and ConnectedCount reaches 0.
        s.Send(Frame(9, Text("bye")));
        s.Close();
        Until(() => { c.Tick(); return !c.GetConnect(); });

        Assert.Equal(1L, LuaCount());
        AssertGot(1, 9, Text("bye"));
        Assert.Equal(0, SocketClientSync.ConnectedCount);
    }

    [Fact]
    public void DispatchBodyOtherThanKeyValuePairThrowsAndNullIsIgnored()
    {
        LuaTestHost.Start(NetworkLua);
        AppFacade.Instance.RegisterCommand(NotiConst.DISPATCH_MESSAGE, typeof(SocketCommand));

        // SocketCommand casts its body, so a bare ByteBuffer throws InvalidCastException, while a
        // null body passes without reaching Lua.
        Assert.Throws<InvalidCastException>(() => AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, new ByteBuffer()));
        AppFacade.Instance.SendMessageCommand(NotiConst.DISPATCH_MESSAGE, null);
        Assert.Equal(0L, LuaCount());
    }

    // ---- the monitor's connection line, with NetTest's client ticked by NetTest ----

    [Fact]
    public void SocketPanelReadsConnectedWithOneClientAndDisconnectedAfterClose()
    {
        // The same fixed port as NetTest, so the panel's client connects here; the panel reads its
        // first text line.
        TcpListener server = Listen(2012);
        new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        new GameObject("GameXyFarmManager");
        AppFacade.Instance.AddManager<NetworkManager>(ManagerName.Network);
        Text line = WarnShowSocketPanel.Instance.showTextList[0];
        new GameObject("net").AddComponent<NetTest>();
        EngineHost.Step();
        Assert.Equal("socket 已断开", line.text);

        GUILayout.Click("connect");
        EngineHost.Step();
        EngineHost.Step();
        Assert.Equal("socket 链接中", line.text);

        // Closing the accepted socket is the only close; the loop steps frames until the panel
        // line shows "socket 已断开" again.
        Accept(server).Close();
        Until(() => { EngineHost.Step(); return line.text == "socket 已断开"; });
        Assert.Equal("socket 已断开", line.text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ConnectToNoServerStaysDisconnectedAndSendsNothing()
    {
        // Opening and stopping a listener yields a port with nothing listening, so the connect
        // fails.
        TcpListener probe = Listen(0);
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();

        SocketClientSync c = new SocketClientSync();
        c.SendConnect("127.0.0.1", port);
        // The failed connect is already reported right after SendConnect, and a Tick leaves
        // ConnectedCount at 0.
        Assert.False(c.GetConnect());
        c.Tick();
        Assert.Equal(0, SocketClientSync.ConnectedCount);
    }
}

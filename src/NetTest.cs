/*
 * An on-screen test harness for a socket client: one button connects and starts per-frame ticking,
 * and the other builds and sends one text message. Update ticks the client and adds up elapsed
 * time only after connect is pressed and while count is below maxcount. Each sent message raises
 * count, so ticking stops after maxcount sends. Start must run before either button is used,
 * because it creates the client and sets the connection target.
 */
using UnityEngine;
using LuaFramework;
using LuaInterface;
using System.Text;

public class NetTest : MonoBehaviour
{
    RenvoNor.SocketClientSync mSocketClient;
    bool bready = false;
    int count = 0;
    float timeSpend = 0;
    int maxcount = 1000000;

    StringBuilder sb = new StringBuilder(100);
    char[] CharArray = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
    
	// Use this for initialization
	void Start()
    {
        AppConst.SocketAddress = "127.0.0.1";
        AppConst.SocketPort = 2012;
        mSocketClient = new RenvoNor.SocketClientSync();
    }

    void OnDestroy()
    {
        if (mSocketClient != null) mSocketClient.Close();
    }
	
	// Update is called once per frame
	void Update()
    {
        if (!bready || count >= maxcount)
            return;
        mSocketClient.Tick();

        timeSpend += Time.deltaTime;
    }

    void OnGUI()
    {
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("connect", GUILayout.Height(300), GUILayout.Width(300)))
        {
            mSocketClient.SendConnect(AppConst.SocketAddress, AppConst.SocketPort);

            bready = true;
            // Pressing connect again resets the message count and restarts ticking.
            count = 0;
        }
        GUILayout.Space(20);
        if (GUILayout.Button("send message", GUILayout.Height(300), GUILayout.Width(300)))
        {
            SendOneMessage();
        }

        GUILayout.EndHorizontal();
    }

    void SendOneMessage()
    {
        // While the client reports no connection, nothing is sent and count stays unchanged.
        if (!mSocketClient.GetConnect())
        {
            return;
        }
        sb.Clear();
        ++count;
        sb.Append("client send package id = ");
        sb.Append(count);
        sb.Append("   random message:");
        for (int i = 0; i < 20; ++i)
        {
            // The int overload of Range excludes its upper bound, so k always indexes inside
            // CharArray.
            int k = UnityEngine.Random.Range(0, CharArray.Length);
            sb.Append(CharArray[k]);
        }

        ushort protocolId = 7;
        ByteBuffer buffer = new ByteBuffer();
        // The payload is the protocol id written first, then the message text.
        buffer.WriteShort(protocolId);
        buffer.WriteString(sb.ToString());

        mSocketClient.SendMessage(buffer);
    }
}

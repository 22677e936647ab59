/*
 * Forwards a socket message to the Lua Network.OnSocket function, where the body pairs a command
 * id with a byte buffer; a null body is ignored.
 */
using System.Collections.Generic;
using LuaFramework;

public class SocketCommand : ControllerCommand
{
    public override void Execute(IMessage message)
    {
        object data = message.Body;
        if (data == null) return;

        KeyValuePair<int, ByteBuffer> buffer = (KeyValuePair<int, ByteBuffer>)data;
        int cmd = buffer.Key;

        Util.CallMethod("Network", "OnSocket", cmd, buffer.Value);

    }
}

using System.IO;
using System.Text;

namespace LuaFramework
{
    /// <summary>
    /// A socket message's bytes: shorts are two bytes, high byte first; a string is its UTF-8
    /// length as a short, then its UTF-8 bytes.
    /// </summary>
    public class ByteBuffer
    {
        readonly MemoryStream stream;

        public ByteBuffer()
        {
            stream = new MemoryStream();
        }

        public ByteBuffer(byte[] data)
        {
            stream = new MemoryStream();
            stream.Write(data, 0, data.Length);
        }

        public void WriteShort(ushort v)
        {
            stream.WriteByte((byte)(v >> 8));
            stream.WriteByte((byte)v);
        }

        public void WriteString(string v)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(v);
            WriteShort((ushort)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        public byte[] ToBytes()
        {
            return stream.ToArray();
        }
    }
}

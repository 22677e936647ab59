// Stands in for Unity's texture classes: Texture, Texture2D (PNG/JPEG decode through StbImageSharp,
// JPG/PNG encode through StbImageWriteSharp) and Sprite.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width, m_Height;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }

        // Resources.Load gives a .png or .jpg file as a Texture2D, or as a Sprite of the whole image.
#pragma warning disable CA2255
        [ModuleInitializer]
#pragma warning restore CA2255
        internal static void RegisterLoaders()
        {
            Func<string, Type, Object> load = (path, type) =>
            {
                var tex = new Texture2D(2, 2);
                if (!tex.LoadImage(File.ReadAllBytes(path))) return null;
                tex.name = Path.GetFileNameWithoutExtension(path);
                if (type.IsAssignableFrom(typeof(Texture2D))) return tex;
                if (type != typeof(Sprite)) return null;
                Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                sprite.name = tex.name;
                return sprite;
            };
            foreach (string ext in new[] { ".png", ".jpg", ".jpeg" }) Resources.Loaders[ext] = load;
        }
    }

    public sealed class Texture2D : Texture
    {
        // RGBA, 4 bytes a pixel, rows from the top as the codecs read and write them.
        byte[] m_Pixels;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new byte[width * height * 4];
        }

        public bool LoadImage(byte[] data)
        {
            ImageResult image;
            try { image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch { return false; }
            if (image == null) return false;
            m_Width = image.Width;
            m_Height = image.Height;
            m_Pixels = image.Data;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var stream = new MemoryStream();
            new ImageWriter().WritePng(m_Pixels, m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }

        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int quality)
        {
            var stream = new MemoryStream();
            new ImageWriter().WriteJpg(m_Pixels, m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
            return stream.ToArray();
        }

        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            var sprite = new Sprite { texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit };
            // Unity keeps the pivot in pixels from the rect's corner; the argument is normalized.
            sprite.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            return sprite;
        }
    }
}

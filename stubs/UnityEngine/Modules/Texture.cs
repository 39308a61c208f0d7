// Stand-in for Unity's textures (Texture, Texture2D, RenderTexture, TextureFormat): real pixels kept in memory, PNG output.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat { ARGB32 = 5, BGRA32 = 14 }

    public class Texture : Object
    {
        protected internal Texture() { }
        public virtual int width { get; protected set; } = 4;
        public virtual int height { get; protected set; } = 4;
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        protected internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        Color[] Px
        {
            get
            {
                if (pixels == null) { pixels = new Color[width * height]; Array.Fill(pixels, Color.white); }
                return pixels;
            }
        }

        int Index(int x, int y) { return Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1); }
        public Color GetPixel(int x, int y) { return Px[Index(x, y)]; }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) Px[y * width + x] = color; }
        public Color[] GetPixels() { return (Color[])Px.Clone(); }
        public void SetPixels(Color[] colors) { Array.Copy(colors, Px, Math.Min(colors.Length, Px.Length)); }

        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
        public void Compress(bool highQuality) { }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            // Fills the area with black instead of copying from the active render target as Unity
            // does.
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++) SetPixel(destX + i, destY + j, Color.black);
        }

        /// <summary>
        /// Always fails and keeps the pixels, whereas Unity decodes PNG or JPG data into the
        /// texture and returns true.
        /// </summary>
        public bool LoadImage(byte[] data) { return false; }

        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = Px[y * width + x];
                    raw.WriteByte(B(c.r)); raw.WriteByte(B(c.g)); raw.WriteByte(B(c.b)); raw.WriteByte(B(c.a));
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            Be(ihdr, 0, width); Be(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte B(float v) { return (byte)Mathf.Clamp(Mathf.RoundToInt(v * 255f), 0, 255); }
        static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            Be(head, 0, data.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8; i++) crc = Crc(crc, head[i]);
            foreach (byte d in data) crc = Crc(crc, d);
            var tail = new byte[4];
            Be(tail, 0, (int)~crc);
            s.Write(tail);
        }

        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }
    }
}

// Stand-in for UnityEngine.Texture2D (Unity engine): a texture that keeps real pixels, since the makeup and hair
// painting compute on them, with PNG encoding and loading (8-bit RGB and RGBA, not interlaced). Row 0 is the
// bottom row, as in Unity.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }

        /// <summary>A placeholder for missing art: one white pixel.</summary>
        Texture2D() : this(1, 1) { m_Pixels[0] = Color.white; }

        /// <summary>A 4x4 white texture.</summary>
        public static Texture2D whiteTexture
        {
            get
            {
                // Each read makes a new texture here, so a change to one never shows in the next;
                // Unity hands back its one built-in white texture.
                Texture2D t = new Texture2D(4, 4) { name = "whiteTexture" };
                for (int i = 0; i < t.m_Pixels.Length; i++) t.m_Pixels[i] = Color.white;
                return t;
            }
        }

        /// <summary>
        /// Out-of-range coordinates are always clamped to the edge here; Unity clamps or repeats
        /// them according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color;
        }

        public Color[] GetPixels() => (Color[])m_Pixels.Clone();
        public void SetPixels(Color[] colors) => m_Pixels = (Color[])colors.Clone();
        /// <summary>
        /// Empty here, because the pixels live only in this array and read back at once; Unity's
        /// Apply uploads pixel changes to the graphics device.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            byte[] raw = new byte[height * (1 + width * 4)];
            for (int row = 0, i = 0; row < height; row++)
            {
                raw[i++] = 0;
                for (int x = 0; x < width; x++)
                {
                    Color32 c = m_Pixels[(height - 1 - row) * width + x];
                    raw[i++] = c.r; raw[i++] = c.g; raw[i++] = c.b; raw[i++] = c.a;
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            WriteInt(header, 0, width);
            WriteInt(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            Chunk(png, "IHDR", header);
            MemoryStream data = new MemoryStream();
            using (ZLibStream z = new ZLibStream(data, CompressionLevel.Optimal, true)) z.Write(raw);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Replaces the texture with the PNG image; false (texture unchanged) when the data is not one it reads.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                int pos = 8, w = 0, h = 0, channels = 0;
                MemoryStream idat = new MemoryStream();
                while (pos + 8 <= data.Length)
                {
                    int length = ReadInt(data, pos);
                    string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                    if (type == "IHDR")
                    {
                        w = ReadInt(data, pos + 8);
                        h = ReadInt(data, pos + 12);
                        // A palette or grayscale PNG gives false here, though Unity loads such
                        // files.
                        if (data[pos + 16] != 8 || data[pos + 18] != 0 || data[pos + 20] != 0) return false;
                        channels = data[pos + 17] == 6 ? 4 : data[pos + 17] == 2 ? 3 : 0;
                        if (channels == 0) return false;
                    }
                    else if (type == "IDAT") idat.Write(data, pos + 8, length);
                    pos += 12 + length;
                }
                MemoryStream rawStream = new MemoryStream();
                idat.Position = 0;
                using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(rawStream);
                byte[] raw = rawStream.ToArray();
                int stride = w * channels;
                byte[] prev = new byte[stride], cur = new byte[stride];
                Color[] pixels = new Color[w * h];
                for (int row = 0; row < h; row++)
                {
                    int filter = raw[row * (stride + 1)];
                    Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
                    Unfilter(filter, cur, prev, channels);
                    for (int x = 0; x < w; x++)
                    {
                        int k = x * channels;
                        pixels[(h - 1 - row) * w + x] = new Color32(cur[k], cur[k + 1], cur[k + 2], channels == 4 ? cur[k + 3] : (byte)255);
                    }
                    byte[] t = prev; prev = cur; cur = t;
                }
                width = w;
                height = h;
                m_Pixels = pixels;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        static void Unfilter(int filter, byte[] cur, byte[] prev, int bpp)
        {
            for (int i = 0; i < cur.Length; i++)
            {
                int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                switch (filter)
                {
                    case 1: cur[i] = (byte)(cur[i] + a); break;
                    case 2: cur[i] = (byte)(cur[i] + b); break;
                    case 3: cur[i] = (byte)(cur[i] + (a + b) / 2); break;
                    case 4:
                        int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                        cur[i] = (byte)(cur[i] + (pa <= pb && pa <= pc ? a : pb <= pc ? b : c));
                        break;
                }
            }
        }

        static int ReadInt(byte[] d, int i) => (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];

        static void WriteInt(byte[] d, int i, int v)
        {
            d[i] = (byte)(v >> 24); d[i + 1] = (byte)(v >> 16); d[i + 2] = (byte)(v >> 8); d[i + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] head = new byte[8];
            WriteInt(head, 0, data.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            uint crc = 0xFFFFFFFF;
            foreach (byte[] part in new[] { System.Text.Encoding.ASCII.GetBytes(type), data })
                foreach (byte x in part)
                {
                    crc ^= x;
                    for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            byte[] tail = new byte[4];
            WriteInt(tail, 0, (int)~crc);
            s.Write(tail);
        }
    }
}

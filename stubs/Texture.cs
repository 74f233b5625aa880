// Stand-in for Unity's images: Texture, Texture2D (keeps its pixels, encodes/decodes real JPG/PNG
// files through StbImageWriteSharp/StbImageSharp), RenderTexture, TextureFormat, Sprite, WWW.
using System;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        protected int m_Width = 2;
        protected int m_Height = 2;

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
    }

    public class Texture2D : Texture
    {
        // Rows run bottom to top, as in Unity: pixel (x, y) is at y * width + x.
        Color32[] pixels;
        TextureFormat format;

        // A blank placeholder (what Resources.Load hands out for art).
        public Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_Width = Math.Max(1, width);
            m_Height = Math.Max(1, height);
            this.format = format;
            pixels = new Color32[m_Width * m_Height];
        }

        public void Apply() { }

        // Reads from the screen (or RenderTexture.active). Nothing is ever drawn, so what is read
        // is the cleared frame: opaque black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            ReadPixels(source, destX, destY, true);
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            int srcW = RenderTexture.active != null ? RenderTexture.active.width : Screen.width;
            int srcH = RenderTexture.active != null ? RenderTexture.active.height : Screen.height;
            int w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
            {
                int sy = (int)source.y + j;
                int dy = destY + j;
                if (sy < 0 || sy >= srcH || dy < 0 || dy >= m_Height) continue;
                for (int i = 0; i < w; i++)
                {
                    int sx = (int)source.x + i;
                    int dx = destX + i;
                    if (sx < 0 || sx >= srcW || dx < 0 || dx >= m_Width) continue;
                    pixels[dy * m_Width + dx] = new Color32(0, 0, 0, 255);
                }
            }
        }

        bool HasAlpha { get { return format != TextureFormat.RGB24; } }

        // Top-to-bottom rows of RGB or RGBA bytes, as the encoders expect.
        byte[] ToBytes(bool alpha)
        {
            int comp = alpha ? 4 : 3;
            byte[] data = new byte[m_Width * m_Height * comp];
            int k = 0;
            for (int y = m_Height - 1; y >= 0; y--)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    Color32 c = pixels[y * m_Width + x];
                    data[k++] = c.r;
                    data[k++] = c.g;
                    data[k++] = c.b;
                    if (alpha) data[k++] = c.a;
                }
            }
            return data;
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = HasAlpha;
            using (var ms = new MemoryStream())
            {
                new ImageWriter().WritePng(ToBytes(alpha), m_Width, m_Height,
                    alpha ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
                return ms.ToArray();
            }
        }

        public byte[] EncodeToJPG() { return EncodeToJPG(75); }

        public byte[] EncodeToJPG(int quality)
        {
            using (var ms = new MemoryStream())
            {
                new ImageWriter().WriteJpg(ToBytes(false), m_Width, m_Height, StbImageWriteSharp.ColorComponents.RedGreenBlue, ms, quality);
                return ms.ToArray();
            }
        }

        // Replaces the size and pixels with the decoded PNG/JPG; false (texture unchanged) if the
        // data is not an image.
        public bool LoadImage(byte[] data)
        {
            ImageResult img;
            try
            {
                img = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception)
            {
                return false;
            }
            if (img == null || img.Data == null) return false;
            m_Width = img.Width;
            m_Height = img.Height;
            format = TextureFormat.RGBA32;
            pixels = new Color32[m_Width * m_Height];
            int k = 0;
            for (int y = m_Height - 1; y >= 0; y--)
            {
                for (int x = 0; x < m_Width; x++)
                {
                    pixels[y * m_Width + x] = new Color32(img.Data[k], img.Data[k + 1], img.Data[k + 2], img.Data[k + 3]);
                    k += 4;
                }
            }
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
        }
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;

        // A blank placeholder (what Resources.Load hands out for art).
        public Sprite()
        {
            m_Texture = new Texture2D();
        }

        public Texture2D texture { get { return m_Texture; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            return s;
        }
    }

    // Only local files (file://...) are read; they are ready at once.
    public class WWW
    {
        byte[] m_Bytes;
        string m_Error;

        public WWW(string url)
        {
            const string scheme = "file://";
            if (url != null && url.StartsWith(scheme, StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring(scheme.Length));
                try { m_Bytes = File.ReadAllBytes(path); }
                catch (Exception e) { m_Error = "Couldn't open file " + path + ": " + e.Message; }
            }
            else
            {
                m_Error = "Unsupported URL: " + url;
            }
        }

        public string error { get { return m_Error; } }

        public void Dispose() { m_Bytes = null; }

        // A new texture on every read, like Unity; data that is not an image gives an 8x8 one.
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(8, 8);
                if (m_Bytes != null) t.LoadImage(m_Bytes);
                return t;
            }
        }
    }
}

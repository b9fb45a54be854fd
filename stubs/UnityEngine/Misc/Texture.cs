// Stand-in for UnityEngine.Texture and Texture2D (Unity engine): no pixels are drawn; size,
// settings and pixels set through SetPixel(s) are kept. A blank texture (public parameterless
// constructor, for the asset loader) is 100x100.
using System;

namespace UnityEngine
{
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10,
        DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18,
        RGFloat = 19, RGBAFloat = 20, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33,
        ETC_RGB4 = 34, ETC2_RGB = 45, ETC2_RGBA1 = 46, ETC2_RGBA8 = 47, ASTC_4x4 = 48, ASTC_5x5 = 49,
        ASTC_6x6 = 50, ASTC_8x8 = 51, ASTC_10x10 = 52, ASTC_12x12 = 53
    }

    public class Texture : Object
    {
        public Texture() { }
        public virtual int width { get; set; } = 100;
        public virtual int height { get; set; } = 100;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
        public int mipmapCount { get; protected set; } = 1;
        public bool isReadable { get; protected set; } = true;
        public static int masterTextureLimit { get; set; }
    }

    public class Texture2D : Texture
    {
        Color32[] pixels;

        /// <summary>Stand-in only: a blank 100x100 texture, for the asset loader.</summary>
        public Texture2D() { format = TextureFormat.RGBA32; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            mipmapCount = mipChain ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width, height)), 2)) : 1;
        }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }

        public TextureFormat format { get; private set; }
        /// <summary>
        /// Builds a new 4x4 texture on every read, so two reads give different objects; Unity hands
        /// back one built-in texture.
        /// </summary>
        public static Texture2D whiteTexture { get { return Filled("UnityWhite", new Color32(255, 255, 255, 255)); } }
        static Texture2D Filled(string name, Color32 c)
        {
            var t = new Texture2D(4, 4) { name = name };
            var px = new Color32[16];
            for (int i = 0; i < px.Length; i++) px[i] = c;
            t.SetPixels32(px);
            return t;
        }

        Color32[] Pixels()
        {
            if (pixels == null || pixels.Length != width * height) pixels = new Color32[Math.Max(0, width * height)];
            return pixels;
        }
        int Index(int x, int y)
        {
            // Coordinates are always clamped, whatever wrapMode is; in Unity, SetPixel repeats
            // them instead of clamping when the wrap mode is Repeat.
            x = Math.Clamp(x, 0, Math.Max(0, width - 1));
            y = Math.Clamp(y, 0, Math.Max(0, height - 1));
            return y * width + x;
        }

        public void SetPixel(int x, int y, Color color) { if (width * height > 0) Pixels()[Index(x, y)] = color; }
        public void SetPixels32(Color32[] colors)
        {
            var dst = Pixels();
            Array.Copy(colors, dst, Math.Min(colors.Length, dst.Length));
        }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { if (makeNoLongerReadable) isReadable = false; }
        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = null;
            return true;
        }
        /// <summary>
        /// Both ReadPixels overloads do nothing here; in Unity they copy pixels from the active
        /// render target into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
    }

    /// <summary>Image decoding: only the size of a PNG or JPEG is read; pixels stay blank.</summary>
    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data) { return LoadImage(tex, data, false); }
        /// <summary>
        /// markNonReadable is ignored here, so isReadable stays as it was; Unity's LoadImage makes
        /// the texture non-readable when it is true.
        /// </summary>
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length < 24) return false;
            int w = 0, h = 0;
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            else if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (data[i + 5] << 8) | data[i + 6];
                        w = (data[i + 7] << 8) | data[i + 8];
                        break;
                    }
                    i += 2 + len;
                }
            }
            if (w <= 0 || h <= 0) return false;
            tex.Resize(w, h);
            return true;
        }
    }
}

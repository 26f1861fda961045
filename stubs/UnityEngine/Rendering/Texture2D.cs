// Stand-in for the engine's UnityEngine.Texture2D (pixels kept in memory; PNG through System.Drawing).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    /// <summary>Pixels are stored row by row from the bottom row up, as in the engine.</summary>
    public class Texture2D : Texture
    {
        private Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        private void Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            m_Pixels = new Color[width * height];
        }

        /// <summary>Coordinates outside the texture follow wrapMode (repeat or clamp), for setting and getting.</summary>
        public void SetPixel(int x, int y, Color color) => m_Pixels[Index(x, y)] = color;
        public Color GetPixel(int x, int y) => m_Pixels[Index(x, y)];

        private int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                x = Mathf.Clamp(x, 0, width - 1);
                y = Mathf.Clamp(y, 0, height - 1);
            }
            else
            {
                // Every wrap mode other than Clamp repeats here, whereas Unity mirrors the
                // coordinates for Mirror and MirrorOnce.
                x = ((x % width) + width) % width;
                y = ((y % height) + height) % height;
            }
            return y * width + x;
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != m_Pixels.Length)
            {
                throw new ArgumentException("Texture2D.SetPixels32: size of data to be filled was larger than the size of the texture");
            }
            for (int i = 0; i < colors.Length; i++)
            {
                m_Pixels[i] = colors[i];
            }
        }

        /// <summary>Would upload the pixels to the graphics card; nothing is drawn here, so they stay as they are.</summary>
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                var data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                var bytes = new byte[data.Stride * height];
                for (int y = 0; y < height; y++)
                {
                    // Image rows run top down.
                    int row = (height - 1 - y) * data.Stride;
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = m_Pixels[y * width + x];
                        int i = row + x * 4;
                        bytes[i] = c.b;
                        bytes[i + 1] = c.g;
                        bytes[i + 2] = c.r;
                        bytes[i + 3] = c.a;
                    }
                }
                Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
                bitmap.UnlockBits(data);
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>Decodes PNG or JPG data and takes that image's size; false when the data is no image.</summary>
        public bool LoadImage(byte[] data)
        {
            Bitmap bitmap;
            try
            {
                bitmap = (Bitmap)Image.FromStream(new MemoryStream(data));
            }
            catch (ArgumentException)
            {
                return false;
            }
            using (bitmap)
            {
                Resize(bitmap.Width, bitmap.Height);
                var locked = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                var bytes = new byte[locked.Stride * height];
                Marshal.Copy(locked.Scan0, bytes, 0, bytes.Length);
                bitmap.UnlockBits(locked);
                for (int y = 0; y < height; y++)
                {
                    int row = (height - 1 - y) * locked.Stride;
                    for (int x = 0; x < width; x++)
                    {
                        int i = row + x * 4;
                        m_Pixels[y * width + x] = new Color32(bytes[i + 2], bytes[i + 1], bytes[i], bytes[i + 3]);
                    }
                }
            }
            return true;
        }
    }
}

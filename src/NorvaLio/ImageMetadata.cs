using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace NorvaLio
{
    /// <summary>
    /// Reads and writes EXIF text fields in an image file through System.Drawing.
    /// </summary>
    public class ImageMetadata
    {
        public enum Metadata
        {
            Title = 0x0320,
            Description = 0x010E,
            /// <summary>
            /// These values are EXIF tag ids.
            /// </summary>
            Comment = 0x9286 // UserComment
        }

        private readonly Image m_Image;
        private readonly string m_Path;

        public Image Image => m_Image;

        private ImageMetadata()
        {
        }

        public ImageMetadata(string path)
        {
            m_Path = path;
            // The stream is disposed when the constructor returns, yet the Image keeps using it
            // later.
            using var image = new FileStream(m_Path, FileMode.Open, FileAccess.Read);
            m_Image = Image.FromStream(image);
        }

        /// <summary>
        /// Runs synchronously despite the signature; the file is read on the calling thread.
        /// </summary>
        public static async Task<ImageMetadata> GetAsync(string path)
        {
            await Task.CompletedTask;
            return new ImageMetadata(path);
        }

        public string GetMetaData(Metadata category)
        {
            // An absent tag gives an empty string.
            var result = m_Image.PropertyItems.FirstOrDefault(item => item.Id == (int)category);

            if (result == null)
            {
                return string.Empty;
            }

            var rawBytes = result.Value;
            // Drops the final byte, the null terminator of an EXIF ASCII value. Empty tag data
            // would throw here.
            var convertedBytes = new byte[rawBytes.Length - 1];
            Array.Copy(rawBytes, convertedBytes, convertedBytes.Length);
            return System.Text.Encoding.ASCII.GetString(convertedBytes);
        }

        public void SetMetaData(Metadata category, string content)
        {
            // Reuses the first existing property as a template, because PropertyItem has no public
            // constructor. The image must already hold at least one property.
            var item = m_Image.PropertyItems[0];
            item.Id = (int)category;
            item.Type = 0x2; // ASCII string
            var rawBytes = System.Text.Encoding.ASCII.GetBytes(content);
            // One extra byte for the terminating zero, e.g. "sky" becomes 4 bytes.
            var value = new byte[rawBytes.Length + 1];
            Array.Copy(rawBytes, value, rawBytes.Length);
            value[^1] = 0;
            item.Value = value;
            item.Len = item.Value.Length;
            m_Image.SetPropertyItem(item);
        }

        public void SaveMetadata()
        {
            // FileMode.Create truncates the file before saving, so a failed save loses the
            // original.
            using var image = new FileStream(m_Path, FileMode.Create);
            m_Image.Save(image, m_Image.RawFormat);
        }

        public async Task WaitForFileFree(string path)
        {
            // Starts as true, so the loop body never runs.
            var fileAvailable = true;
            while (!fileAvailable)
            {
                try
                {
                    using (File.Open(m_Path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                        fileAvailable = true;
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("waiting!");
                    await Task.Delay(500);
                }
            }

            await Task.CompletedTask;
        }
    }
}

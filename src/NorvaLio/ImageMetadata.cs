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
            // The Image keeps using its stream, so it reads from a copy in memory, which also leaves
            // the file free to be written.
            m_Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(m_Path)));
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
            // constructor; an image without properties gets one made through reflection.
            var item = m_Image.PropertyItems.FirstOrDefault() ?? (PropertyItem)Activator.CreateInstance(typeof(PropertyItem), true);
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
            // Saved in memory first, so a failed save leaves the original file as it was.
            using var buffer = new MemoryStream();
            m_Image.Save(buffer, m_Image.RawFormat);
            File.WriteAllBytes(m_Path, buffer.ToArray());
        }

        public async Task WaitForFileFree(string path)
        {
            var fileAvailable = false;
            while (!fileAvailable)
            {
                try
                {
                    using (File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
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

/*
 * Encrypts text with AES into a Base64 string and reverses it: both directions force the key to
 * exactly 16 characters, use its UTF-8 bytes as the AES key and share one IV array, so Decrypt
 * recovers only text made by Encrypt with the same key.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NorvaLio.Files
{
    public static class Encryption
    {
        private static readonly byte[] iv = new byte[16];

        public static string Encrypt(string content, string key)
        {
            key = CorrectKeyLength(key);
            byte[] encrypted;
            using (Aes aes = Aes.Create())
            {
                // Sixteen ASCII characters give the 16-byte key of AES-128; non-ASCII characters
                // encode to more bytes, and a byte length AES does not accept makes this
                // assignment throw.
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;

                var encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                using (var mStream = new MemoryStream())
                {
                    using (var cStream = new CryptoStream(mStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (var sWriter = new StreamWriter(cStream))
                        {
                            sWriter.Write(content);
                        }
                    }
                    // The writer and CryptoStream are disposed before ToArray, which writes the
                    // final padded block into the buffer.
                    encrypted = mStream.ToArray();
                }
            }

            return System.Convert.ToBase64String(encrypted);
        }

        public static string Decrypt(string content, string key)
        {
            // Text that is not valid Base64 throws a FormatException here, before any decryption.
            byte[] data = System.Convert.FromBase64String(content);
            key = CorrectKeyLength(key);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Encoding.UTF8.GetBytes(key);
                aes.IV = iv;

                var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                using (var mStream = new MemoryStream(data))
                {
                    using (var cStream = new CryptoStream(mStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (var sReader = new StreamReader(cStream))
                        {
                            return sReader.ReadToEnd();
                        }
                    }
                }
            }
        }
        
        private static string CorrectKeyLength(string key)
        {
            // Longer keys keep their first 16 characters and shorter ones are padded with K, so
            // "secret" becomes "secretKKKKKKKKKK".
            if (key.Length > 16)
            {
                return key.Substring(0, 16);
            }
            while (key.Length < 16)
            {
                key = key + "K";
            }

            return key;
        }
    }
}

/*
 * Turns a byte array into its MD5 digest written as 32 uppercase hexadecimal characters, two per
 * byte, so equal data always gives an equal string.
 */
using System.Security.Cryptography;
using System.Text;

namespace NorvaLio.Files
{
    public static class Hashing
    {
        public static string GetHash(byte[] data)
        {
            byte[] hash;

            using var hashGenerator = MD5.Create();
            hash = hashGenerator.ComputeHash(data);

            var sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("X2"));
            }

            return sb.ToString();
        }
    }
}

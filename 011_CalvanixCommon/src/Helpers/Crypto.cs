using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Calvanix.Common.Helpers
{
    /// <summary>
    ///     AES (CBC) of UTF-8 text with the built-in key, as Base64; Guid hashes of text
    /// </summary>
    public static class Crypto
    {
        private static readonly byte[] Key = Convert.FromBase64String("AVxH2F2Msb9ZcP6lRX5cXe8UHds5coM+rb/VC2fsUWI=");
        private static readonly byte[] IV = Convert.FromBase64String("oovnrdR1mt07TAJW8yiI+A==");

        /// <summary>
        ///     The key and IV are fixed, so the same text always gives the same value and stored
        ///     values can be compared.
        /// </summary>
        public static string Set(string text)
        {
            return Encrypt(text);
        }

        public static string Encrypt(string text)
        {
            var bytes = Transform(Encoding.UTF8.GetBytes(text), true);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        ///     Text not made by Encrypt throws (FormatException or CryptographicException).
        /// </summary>
        public static string Decrypt(string text)
        {
            var bytes = Transform(Convert.FromBase64String(text), false);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        ///     The first 16 bytes of the SHA-256 of the UTF-8 text.
        /// </summary>
        public static Guid GetHashCode(string text)
        {
            using (var sha = SHA256.Create())
            {
                var hash = new byte[16];
                Array.Copy(sha.ComputeHash(Encoding.UTF8.GetBytes(text)), hash, hash.Length);
                return new Guid(hash);
            }
        }

        public static bool CheckHash(string text, Guid hash)
        {
            return text != null && GetHashCode(text) == hash;
        }

        internal static byte[] Transform(byte[] data, bool encrypt)
        {
            using (var aes = Aes.Create())
            using (var ms = new MemoryStream())
            {
                aes.Mode = CipherMode.CBC;
                var transform = encrypt ? aes.CreateEncryptor(Key, IV) : aes.CreateDecryptor(Key, IV);
                using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                    // Writes (or strips) the final padded block; a wrong or damaged input throws here.
                    cs.FlushFinalBlock();
                    return ms.ToArray();
                }
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using PrineRo.Common.Global.Activation;

namespace PrineRo.Common.Helpers
{
    /// <summary>
    /// AES (CBC) of UTF-8 text under a key bound to one machine, as Base64.
    /// </summary>
    public static class CryptoByMachineKey
    {
        /// <summary>
        /// The hex SHA-256 of the machine description, so it changes with the machine.
        /// </summary>
        public static string GetControllerPersonalKey(MachineInfo machineInfo)
        {
            using (var sha = SHA256.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(machineInfo.ToString())).Select(b => b.ToString("x2")));
            }
        }

        public static string Encrypt(string key, string text)
        {
            return Convert.ToBase64String(Transform(key, Encoding.UTF8.GetBytes(text), true));
        }

        /// <summary>
        /// Text not made by Encrypt with the same key throws (FormatException or
        /// CryptographicException).
        /// </summary>
        public static string Decrypt(string key, string text)
        {
            return Encoding.UTF8.GetString(Transform(key, Convert.FromBase64String(text), false));
        }

        private static byte[] Transform(string key, byte[] data, bool encrypt)
        {
            using (var sha = SHA256.Create())
            using (var md5 = MD5.Create())
            using (var aes = Aes.Create())
            using (var ms = new MemoryStream())
            {
                var keyBytes = Encoding.UTF8.GetBytes(key);
                var aesKey = sha.ComputeHash(keyBytes);
                var iv = md5.ComputeHash(keyBytes);
                var transform = encrypt ? aes.CreateEncryptor(aesKey, iv) : aes.CreateDecryptor(aesKey, iv);
                using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                {
                    cs.Write(data, 0, data.Length);
                    cs.FlushFinalBlock();
                    return ms.ToArray();
                }
            }
        }
    }
}

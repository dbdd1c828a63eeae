using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PrineRo.Common.Helpers
{
    internal static class Crypto2
    {
        internal static string Set(string key, string iv, string text)
        {
            return Encrypt(key, iv, text);
        }

        internal static string Get(string key, string iv, string text)
        {
            return Decrypt(key, iv, text);
        }

        private static string Encrypt(string key, string iv, string text)
        {
            var aesProvider = Aes.Create();
            aesProvider.Mode = CipherMode.CBC;
            // Setting the key or IV throws unless the encoded bytes have a length AES accepts: 16,
            // 24 or 32 for the key and 16 for the IV.
            aesProvider.Key = Encoding.Default.GetBytes(key);
            aesProvider.IV = Encoding.Default.GetBytes(iv);

            using (var ms = new MemoryStream())
            {
                var encryptor = aesProvider.CreateEncryptor();
                using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                {
                    // The plaintext is encoded as ASCII here and decoded as ASCII in Decrypt, so
                    // Set and Get round-trip only ASCII text.
                    var valueByte = Encoding.ASCII.GetBytes(text);
                    cs.Write(valueByte, 0, valueByte.Length);
                    // Writes the final padded block. The stream must be read after this call, or
                    // the last block is missing.
                    cs.FlushFinalBlock();

                    var encryptedValue = ms.ToArray();
                    return Convert.ToBase64String(encryptedValue, 0, encryptedValue.Length);
                }
            }
        }

        private static string Decrypt(string key, string iv, string text)
        {
            var aesProvider = Aes.Create();
            aesProvider.Mode = CipherMode.CBC;
            aesProvider.Key = Encoding.Default.GetBytes(key);
            aesProvider.IV = Encoding.Default.GetBytes(iv);

            using (var ms = new MemoryStream())
            {
                // The stream is in write mode, so the plain bytes collect in ms.
                var encryptor = aesProvider.CreateDecryptor();
                using (var cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
                {
                    var valueByte = Convert.FromBase64String(text);
                    cs.Write(valueByte, 0, valueByte.Length);
                    // Strips the padding. A wrong key or IV, or damaged input, throws here.
                    cs.FlushFinalBlock();

                    var decryptedValue = ms.ToArray();
                    return Encoding.ASCII.GetString(decryptedValue, 0, decryptedValue.Length);
                }
            }
        }
    }
}

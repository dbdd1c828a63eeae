using System;
using System.Linq;
using System.Text;

namespace Calvanix.Common.Helpers
{
    /// <summary>
    ///     As Crypto, but of the UTF-16 bytes of the text
    /// </summary>
    public static class CryptoUnicode
    {
        public static string Encrypt(string text)
        {
            return Convert.ToBase64String(Crypto.Transform(Encoding.Unicode.GetBytes(text), true));
        }

        public static string[] EncryptMany(string[] texts)
        {
            return texts.Select(Encrypt).ToArray();
        }
    }
}

using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace PrineRo.Common.Helpers
{
    public static class PasswordGenerator
    {
        private const string LowerCaseCharacters = "abcdefghijklmnopqrstuvwxyz";
        private const string UpperCaseCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string Numbers = "1234567890";
        private const string Symbols = @"@#$%()[]{}<>*/|\:!?^=_-+";

        /// <summary>
        /// Draws from the selected character classes. If none of lower, upper or numbers is
        /// selected, the password is all symbols regardless of includeSymbols. Otherwise symbols
        /// are inserted afterwards by Validate.
        /// </summary>
        public static string Generate(
            int length,
            bool includeLowerCase,
            bool includeUpperCase,
            bool includeNumbers,
            bool includeSymbols)
        {
            var characters = GetChars(includeLowerCase, includeUpperCase, includeNumbers);

            var addSymbols = false;
            if (!characters.Any())
            {
                addSymbols = true;
                characters = Symbols.ToCharArray();
            }

            var result = new StringBuilder(length);
            foreach (var byteValue in Generate(length))
            {
                // Each random byte picks a character by modulo. The bytes are non-zero, so they
                // range from 1 to 255.
                result.Append(characters[byteValue % characters.Length]);
            }

            if (!addSymbols)
            {
                return Validate(result, includeSymbols);
            }

            return result.ToString();
        }

        private static char[] GetChars(bool includeLowerCase, bool includeUpperCase, bool includeNumbers)
        {
            var result = new StringBuilder();

            if (includeLowerCase)
            {
                result.Append(LowerCaseCharacters);
            }
            if (includeUpperCase)
            {
                result.Append(UpperCaseCharacters);
            }
            if (includeNumbers)
            {
                result.Append(Numbers);
            }

            return result.ToString().ToCharArray();
        }

        /// <summary>
        /// Returns `length` non-zero bytes from the cryptographic random provider.
        /// </summary>
        private static byte[] Generate(int length)
        {
            var bytes = new byte[1];
            using (var provider = new RNGCryptoServiceProvider())
            {
                provider.GetNonZeroBytes(bytes);
                // Get random bytes for password.
                bytes = new byte[length];
                provider.GetNonZeroBytes(bytes);
            }
            return bytes;
        }

        /// <summary>
        /// Overwrites a count from cryptoRandom.Next(1, length / 4 + 1) of random positions with
        /// symbols, or exactly one when length is under 4. Positions are drawn independently, so
        /// the same one can be hit twice.
        /// </summary>
        private static string Validate(StringBuilder result, bool includeSymbols)
        {
            if (!includeSymbols)
            {
                return result.ToString();
            }

            var resultLength = result.Length;

            using (var cryptoRandom = new CryptoRandom())
            {
                foreach (var byteValue in Generate(resultLength < 4 ? 1 : cryptoRandom.Next(1, resultLength / 4 + 1)))
                {
                    result[cryptoRandom.Next(resultLength)] = Symbols[byteValue % Symbols.Length];
                }
            }

            return result.ToString();
        }
    }
}

using System;
using System.Text.RegularExpressions;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;

namespace PrineRo.Common.Helpers
{
    public static partial class StringHelper
    {
        /// <summary>
        /// Adds a quote only to an end that lacks one: abc becomes "abc" and "abc becomes "abc"
        /// too. A single " is returned unchanged. Blank input throws.
        /// </summary>
        public static string QuoteIfNecessary(string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                throw new ArgumentException(nameof(str));
            }

            if (str[0] != '"')
            {
                str = '"' + str;
            }

            if (str[str.Length - 1] != '"')
            {
                str += '"';
            }

            return str;
        }

        /// <summary>
        /// Removes one trailing occurrence only, and null input returns null.
        /// </summary>
        public static string CutEnd(this string str, string cut)
        {
            if (str?.EndsWith(cut) == true)
            {
                str = str.Substring(0, str.Length - cut.Length);
            }

            return str;
        }

        /// <summary>
        /// Collapses runs of whitespace, including tabs and newlines, to one space and then trims.
        /// Whitespace-only text becomes empty, and null stays null.
        /// </summary>
        public static string ToSpaceNormalized(this string text)
        {
            if (text.NotIsNullOrWhiteSpace())
            {
                text = Regex.Replace(text, @"\s+", " ");
            }

            return text?.Trim();
        }

        public static bool IsFrameOrObjectTagName(this string tagName)
        {
            return IsFrameTagName(tagName) || IsObjectTagName(tagName);
        }

        public static bool IsFrameTagName(this string tagName)
        {
            return tagName.NotIsNullOrWhiteSpace()
                && (tagName.Equals("frame", StringComparison.InvariantCultureIgnoreCase)
                    || tagName.Equals("iframe", StringComparison.InvariantCultureIgnoreCase));
        }

        public static bool IsAreaTagName(this string tagName)
        {
            return tagName.NotIsNullOrWhiteSpace() && tagName.Equals("area", StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsObjectTagName(this string tagName)
        {
            return tagName.NotIsNullOrWhiteSpace() && tagName.Equals("object", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// A bare DSN name becomes "DSN=name". Anything containing '=' or ';' fails the check and
        /// passes through as a full connection string.
        /// </summary>
        public static string ToValidOdbcConnectionString(this string connectionString)
        {
            if (!IsValidOdbcDSN(connectionString))
                return connectionString;
            else
                return "DSN=" + connectionString;
        }

        /// <summary>
        /// A DSN name (as ODBC's SQLValidDSN checks it): at most 32 characters, none of []{}(),;?*=!@\.
        /// </summary>
        private static bool IsValidOdbcDSN(string dsn)
        {
            return dsn.NotIsNullOrWhiteSpace() && dsn.Length <= 32 && dsn.IndexOfAny("[]{}(),;?*=!@\\".ToCharArray()) < 0;
        }

        /// <summary>
        /// Any extension starting with .xl counts, such as .xls or .xlsx, along with the text
        /// formats below. The comparison is made after lowercasing.
        /// </summary>
        public static bool IsExcelSupportedFormat(this string extension)
        {
            if (extension.IsNullOrWhiteSpace())
            {
                return false;
            }

            extension = extension.ToLower();

            return extension.StartsWith(".xl")
                || extension.Equals(".csv")
                || extension.Equals(".txt")
                || extension.Equals(".prn");
        }

        public static bool IsTxtFormat(this string extension)
        {
            if (extension.IsNullOrWhiteSpace())
            {
                return false;
            }

            extension = extension.ToLower();

            return extension.Equals(".csv")
                || extension.Equals(".txt")
                || extension.Equals(".prn");
        }

        /// <summary>
        /// Removes the wrap token first, then turns the names TAB and SPACE into the characters and
        /// INNER_WRAP_SYMBOL into @. Null stays null.
        /// </summary>
        public static string GetUnwrappedSeparator(this string separator)
        {
            return separator?
                .Replace(GlobalConstants.UNDELETABLE_TOKEN_WRAP, "")
                .Replace("TAB", "\t")
                .Replace("SPACE", " ")
                .Replace(GlobalConstants.INNER_WRAP_SYMBOL, "@");
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PrineRo.Common.Constants;
using PrineRo.Common.Global;

namespace PrineRo.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Marker wrapped around each matched token so the text can be split apart again; any copy
        /// of this exact string already in the input is also treated as a split point.
        /// </summary>
        private const string Delimiter = "{7EA1F33C-C1F5-4807-B9CC-8EE3413E6488}";
        /// <summary>
        /// Built once for the default wrap. SplitTokens uses it only when the wrap equals
        /// GlobalConstants.TOKEN_WRAP, so the two strings must stay the same.
        /// </summary>
        private static readonly Regex TokenPattern = CreateTokenRegex(GlobalConstants.TOKEN_WRAP);
        private static readonly Regex CategorySplitterRegex = new Regex("[A-Z][a-z]*", RegexOptions.Compiled);
        
        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        /// <summary>
        /// Null gives false here, unlike IsNullOrEmpty.
        /// </summary>
        public static bool Empty(this string str)
        {
            return str == string.Empty;
        }

        /// <summary>
        /// Null gives true here, so this is not the inverse of IsNullOrEmpty.
        /// </summary>
        public static bool NotEmpty(this string str)
        {
            return str != string.Empty;
        }

        public static bool NotIsNullOrEmpty(this string str)
        {
            return !IsNullOrEmpty(str);
        }

        public static bool IsNullOrWhiteSpace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }

        public static bool NotIsNullOrWhiteSpace(this string str)
        {
            return !IsNullOrWhiteSpace(str);
        }

        public static bool ContainsIgnoreCase(this string str, string value)
        {
            return str.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static int IndexOfIgnoreCase(this string str, string value)
        {
            return str.IndexOf(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the hit for the first value in argument order, not the smallest index: "abcd"
        /// with ("c", "a") gives 2. FirstIndexOf returns the smallest.
        /// </summary>
        public static int IndexOfAnyIgnoreCase(this string source, params string[] values)
        {
            foreach (var value in values)
            {
                int index = source.IndexOf(value, StringComparison.OrdinalIgnoreCase);
                if (index >= 0)
                {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Counts non-overlapping, case-sensitive matches from the start: "aaaa", "aa", 2 gives 2.
        /// Returns -1 when there are fewer matches, when occurrence is below 1, or when value is
        /// empty.
        /// </summary>
        public static int IndexOfOccurrence(this string str, string value, int occurrence = 1)
        {
            if (occurrence < 1)
            {
                return -1;
            }

            if (string.IsNullOrEmpty(value))
            {
                return -1;
            }

            int occurrenceIteration = 0;
            int foundIndex = 0;
            do
            {
                foundIndex = str.IndexOf(value, foundIndex);
                if (foundIndex == -1 || occurrenceIteration + 1 == occurrence)
                {
                    break;
                }

                occurrenceIteration++;
                foundIndex += value.Length;
            }
            while (true);

            return foundIndex;
        }

        public static int LastIndexOfOccurrence(this string str, string value, int occurrence = 1)
        {
            if (occurrence < 1)
            {
                return -1;
            }

            if (string.IsNullOrEmpty(value))
            {
                return -1;
            }

            int occurrenceIteration = 0;
            // The last position where value could still begin.
            int foundIndex = str.Length - value.Length;
            do
            {
                // The previous step can go below zero after a match near the start. Stop here
                // rather than search from a negative index.
                if (foundIndex < 0)
                {
                    return -1;
                }

                // LastIndexOf searches backwards from the given character, so a match must end at
                // or before it. Adding Length - 1 lets a match begin at foundIndex: "abab", "ab",
                // 2 gives 0.
                foundIndex = str.LastIndexOf(value, foundIndex + value.Length - 1);
                if (foundIndex == -1 || occurrenceIteration + 1 == occurrence)
                {
                    break;
                }

                occurrenceIteration++;
                foundIndex -= value.Length;
            }
            while (true);

            return foundIndex;
        }

        public static string TrimBackSlashes(this string str)
        {
            return str.Trim('\\');
        }


        /// <summary>
        /// Each invalid file-name character becomes '_', so the length stays the same.
        /// </summary>
        public static string AsValidFilename(this string str)
        {
            var chars = Path.GetInvalidFileNameChars();
            foreach (var ch in chars)
            {
                str = str.Replace(ch, '_');
            }

            return str;
        }

        /// <summary>
        /// Each wrap splits the whole string on its own. The pieces are concatenated in wrap order
        /// and duplicates are dropped, so the result is not one ordered split of the text.
        /// </summary>
        public static IEnumerable<string> SplitTokens(this string str, params string[] tokenWraps)
        {

            var result = new List<string>();
            foreach (var tokenWrap in tokenWraps)
            {
                result.AddRange(str.SplitTokens(tokenWrap));
            }

            return result.Distinct();
        }

        /// <summary>
        /// Tokens keep their wraps: "Hi %%Name%%!" gives ["Hi ", "%%Name%%", "!"]. Empty pieces are
        /// removed, so adjacent tokens give no empty strings. Null or empty input gives an empty
        /// array.
        /// </summary>
        public static string[] SplitTokens(this string str, string tokenWrap = GlobalConstants.TOKEN_WRAP)
        {
            if (string.IsNullOrEmpty(str))
            {
                return new string[0];
            }

            var regex = TokenPattern;
            if (tokenWrap != GlobalConstants.TOKEN_WRAP)
            {
                regex = CreateTokenRegex(tokenWrap);
            }

            var result = regex
                 .Replace(str, $"{Delimiter}$1{Delimiter}")
                 .Split(new[] { Delimiter }, StringSplitOptions.RemoveEmptyEntries);
            return result;
        }

        /// <summary>
        /// Length must be greater than twice the wrap, so at least one character lies inside. Case
        /// is ignored by default.
        /// </summary>
        public static bool SurroundedBy(this string str, string value, StringComparison comparisonType = StringComparison.OrdinalIgnoreCase)
        {
            return str.Length > (value.Length * 2) && str.StartsWith(value, comparisonType) && str.EndsWith(value, comparisonType);
        }

        /// <summary>
        /// Wrapped tokens are replaced by getFieldValue(token, wrap); all other text is copied
        /// unchanged. Null source gives an empty string.
        /// </summary>
        public static string ReleaseFieldsValue(this string source, string wrap, Func<string, string, string> getFieldValue)
        {
            var builder = new StringBuilder();
            var tokens = SplitTokens(source ?? string.Empty, wrap);
            foreach (var token in tokens)
            {
                builder.Append(token.SurroundedBy(wrap) ? getFieldValue(token, wrap) : token);
            }
            return builder.ToString();
        }

        /// <summary>
        /// The wrap is inserted as raw regex text. The middle part is a character class, so inner
        /// text needs one or more characters, none of them a wrap character or a parenthesis.
        /// </summary>
        private static Regex CreateTokenRegex(string tokenWrap)
        {
            return new Regex("(" + tokenWrap + "[^(" + tokenWrap + ")]+" + tokenWrap + ")");
        }



        public static bool IsInvalidFileNameChar(this char ch)
        {
            var chars = Path.GetInvalidFileNameChars();
            return chars.Contains(ch);
        }

        /// <summary>
        /// Net effect: each invalid file-name character becomes a space. '|' is itself invalid, so
        /// no valid character is lost.
        /// </summary>
        public static string RemoveWrongPathSymbols(this string str)
        {
            if (str.IsNullOrEmpty())
            {
                return string.Empty;
            }

            return Path
                .GetInvalidFileNameChars()
                .Aggregate(str, (current, c) => current.Replace(c, '|'))
                ?.Replace("|", " ");
        }

        /// <summary>
        /// EscapeUriString leaves '+', '#' and '&amp;' as they are, so they are escaped here to
        /// keep them out of query and fragment syntax.
        /// </summary>
        public static string ToEscapedUriString(this string str)
        {
            return Uri
                .EscapeUriString(str)
                .Replace("+", "%2B")
                .Replace("#", "%23")
                .Replace("&", "%26");
        }

        /// <summary>
        /// Null or empty gives "/". Only a trailing forward slash counts, so a path ending in a
        /// backslash still gets "/" appended.
        /// </summary>
        public static string EnsureFolderPath(this string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return "/";
            }

            if (!path.EndsWith("/"))
            {
                path += "/";
            }

            return path;
        }


        /// <summary>
        /// Spaces become '+' in form style. A literal '+' is already encoded as %2B, so it stays
        /// distinct.
        /// </summary>
        public static string ToEscapedDataString(this string data)
        {
            return string.IsNullOrEmpty(data) 
                ? string.Empty 
                : Uri.EscapeDataString(data).Replace("%20", "+");
        }

        /// <summary>
        /// Picks "an" when the first character is in the list below. Null or whitespace input is
        /// returned unchanged.
        /// </summary>
        public static string WithArticle(this string str)
        {
            if (str.IsNullOrWhiteSpace())
            {
                return str;
            }

            const string vowels = "aeiouyAEIOUY";
            return (vowels.Contains(str[0]) ? "an " : "a ") + str;
        }


        /// <summary>
        /// Tabs and line breaks become spaces and invalid file-name characters are dropped. The
        /// result is at most 50 characters. Null gives an empty string.
        /// </summary>
        public static string ToElementTitle(this string text)
        {
            var builder = new StringBuilder();
            // Replaced first so that a CRLF pair yields one space, not two.
            text = text?.Replace(Environment.NewLine, " ");
            var wrongEndlineChars = new List<char> { '\t', '\n', '\r' };
            foreach (var item in text ?? string.Empty)
            {
                if (wrongEndlineChars.Contains(item))
                {
                    builder.Append(' ');
                }
                else if (!item.IsInvalidFileNameChar())
                {
                    builder.Append(item);
                }
                // Checked after each append, so the result never exceeds 50 characters.
                if (builder.Length >= 50)
                {
                    break;
                }
            }

            text = builder.ToString();

            return text;
        }

        public static string ToUtf8(this string src)
        {
            return src.Convert(Encoding.Default, Encoding.UTF8, true);
        }

        public static string Utf8ToUnicode(this string src)
        {
            return src.Convert(Encoding.UTF8, Encoding.Unicode);
        }

        /// <summary>
        /// The input is always turned into bytes with Encoding.Default. srcEncoding only tells
        /// Encoding.Convert how to read those bytes.
        /// </summary>
        public static string Convert(this string src, Encoding srcEncoding, Encoding dstEncoding, bool useDefaultForResult = false)
        {
            var convertedBytes = Encoding.Convert(srcEncoding, dstEncoding, Encoding.Default.GetBytes(src));
            return !useDefaultForResult 
                ? dstEncoding.GetString(convertedBytes) 
                : Encoding.Default.GetString(convertedBytes);
        }

        /// <summary>
        /// Keeps only runs of one uppercase ASCII letter plus lowercase letters: "PixelSize" gives
        /// "Pixel Size", "HTTPRequest" gives "H T T P Request". Digits, lowercase starts and
        /// symbols are dropped.
        /// </summary>
        public static string ToHumanReadable(this string src, string separator = " ")
        {
            var words = CategorySplitterRegex.Matches(src);
            var builder = new StringBuilder();
            foreach (var word in words)
            {
                if (builder.Length == 0)
                {
                    builder.Append(word);
                }
                else
                {
                    builder.Append($"{separator}{word}");
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Each Environment.NewLine becomes the key's enum name wrapped in TOKEN_WRAP, the form
        /// SplitTokens recognizes. A lone '\n' is not replaced.
        /// </summary>
        public static string ReplaceNewLineToKey(this string src, KeyboardKey key)
        {
            string escapedKey = $"{GlobalConstants.TOKEN_WRAP}{key.ToString()}{GlobalConstants.TOKEN_WRAP}";
            return src.Replace(Environment.NewLine, escapedKey);
        }

        /// <summary>
        /// Input must be non-empty; First() throws on an empty string. Upper-casing uses the
        /// current culture.
        /// </summary>
        public static string CapitalizeFirstLetter(this string src)
        {
            return src.First().ToString().ToUpper() + src.Substring(1, src.Length-1); 
        }

        /// <summary>
        /// Output starts with a space: (3, "file") gives " 3 files" and (1, "file") gives " 1
        /// file". Zero or negative appends nothing.
        /// </summary>
        public static void AppendCountedPrefix(this StringBuilder builder, int count, string prefix, string ending = "s")
        {
            if (count > 1)
            {
                builder.Append($" {count} {prefix}{ending}");
            }
            else if (count == 1)
            {
                builder.Append($" 1 {prefix}");
            }
        }

        /// <summary>
        /// Smallest case-insensitive index over all values, or -1. Length + 1 is a sentinel that no
        /// real index can reach.
        /// </summary>
        public static int FirstIndexOf(this string str, params string[] values)
        {
            var length = str.Length + 1;
            var result = length;
            foreach (var value in values)
            {
                var index = str.IndexOf(value, StringComparison.OrdinalIgnoreCase);
                if (index == -1)
                    index = length;
                result = Math.Min(result, index);
            }

            return result == length ? -1 : result;
        }

        /// <summary>
        /// Runs of '\r' and '\n' collapse, so blank lines vanish. A leading line break gives an
        /// empty first element. Null gives an empty array.
        /// </summary>
        public static string[] RegexLineSplit(this string source)
        {
            return source == null
                ? new string[] { }
                : Regex.Split(source, "[\n\r]+");
        }

        public static int Count(this string source, char symbol)
        {
            if (source.IsNullOrEmpty())
            {
                return 0;
            }

            int result = 0;
            foreach (var item in source)
            {
                if (item == symbol)
                {
                    result++;
                }
            }

            return result;
        }
    }
}

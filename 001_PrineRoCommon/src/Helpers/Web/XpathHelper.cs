using System;
using System.Linq;
using System.Text;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;

namespace PrineRo.Common.Helpers.Web
{
    /// <summary>
    /// Builds XPath queries that match elements by visible text, by the value attribute, or by
    /// both.
    /// </summary>
    public sealed class XPathHelper
    {
        public string ValuePattern { get; }
        public string TextPattern { get; }

        public enum By
        {
            Text,
            Value,
            TextAndValue
        }

        public static class Method
        {
            public const string StartsWith = "starts-with";
            public const string EndsWith = "ends-with";
            public const string Contains = "contains";
        }

        /// <summary>
        /// Used when there is nothing to search for; it matches any element that has text or a
        /// non-empty value.
        /// </summary>
        private const string emptyXPath = "//*[string-length(.) > 0 or string-length(@value) > 0]";
        private const string OperatorAnd = "and";
        private const string OperatorOr = "or";
        private readonly Func<string, string> toSearchCase = text => text;

        public XPathHelper(bool isCaseSensitivity)
        {
            ValuePattern = "@value";
            TextPattern = "normalize-space(.)";

            // XPath 1.0 has no lower-case function, so translate maps the listed capitals onto
            // their lower-case letters. The two strings must stay the same length and in the same
            // order.
            if (!isCaseSensitivity)
            {
                const string capital = "ABCDEFGHIJKLMNOPQRSTUVWXYZÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖØÙÚÛÜÝÞŸŽŠ\u200C\u200BŒ";
                const string lowercase = "abcdefghijklmnopqrstuvwxyzàáâãäåæçèéêëìíîïðñòóôõöøùúûüýþÿžš\u200C\u200Bœ";

                ValuePattern = $"translate({ValuePattern}, '{capital}', '{lowercase}')";
                TextPattern = $"translate({TextPattern}, '{capital}', '{lowercase}')";
                toSearchCase = text => text == null ? null : new string(text.Select(c => capital.IndexOf(c) < 0 ? c : lowercase[capital.IndexOf(c)]).ToArray());
            }
        }

        /// <summary>
        /// Each part must match (joined with and) within text or within value; when both are used,
        /// the text group and the value group are joined with or. Null or empty input returns the
        /// empty-match query.
        /// </summary>
        public string GetXPath(string[] findParts, string method = Method.Contains, By bySource = By.TextAndValue)
        {
            if (findParts == null || findParts.Length == 0)
            {
                return emptyXPath;
            }

            string[] partsByText = null;
            string[] partsByValue = null;

            if (bySource == By.Text || bySource == By.TextAndValue)
            {
                partsByText = new string[findParts.Length];
            }

            if (bySource == By.Value || bySource == By.TextAndValue)
            {
                partsByValue = new string[findParts.Length];
            }

            for (var i = 0; i < findParts.Length; i++)
            {
                var findText = findParts[i];

                if (bySource == By.Text || bySource == By.TextAndValue)
                {
                    partsByText[i] = GetPartOfXPathForText(findText, method);
                }

                if (bySource == By.Value || bySource == By.TextAndValue)
                {
                    partsByValue[i] = GetPartOfXPathForValue(findText, method);
                }
            }

            return GetXPathFromParts(partsByValue, partsByText);
        }

        private string GetXPathFromParts(string[] partsByValue, string[] partsByText)
        {
            var maybeText = UnionParts(partsByText, OperatorAnd);
            var maybeValue = UnionParts(partsByValue, OperatorAnd);
            // The value group comes before the text group. A group that is null or empty is
            // skipped, so only one group may remain.
            var maybeValueOrText = UnionParts(new[] { maybeValue, maybeText }, OperatorOr);

            return !string.IsNullOrEmpty(maybeValueOrText) ? $"//*[{maybeValueOrText}]" : emptyXPath;
        }

        private string UnionParts(string[] parts, string @operator)
        {
            if (parts == null || parts.Length == 0)
            {
                return null;
            }

            var builder = new StringBuilder();

            for (var i = 0; i < parts.Length; i++)
            {
                if (string.IsNullOrEmpty(parts[i]))
                {
                    continue;
                }

                // The operator is placed before a non-empty part whenever an earlier part was
                // already written, so empty parts in the middle keep the joiner between a and b.
                var optr = builder.Length > 0 ? $" {@operator} " : "";
                builder.Append($"{optr}({parts[i]})");
            }

            return builder.ToString();
        }

        private string GetPartOfXPathForValue(string findText, string method = Method.Contains)
        {
            var valueToSearch = toSearchCase(findText).ToXPathEscapedValue();
            return GetContainsPartOfXPathForText(ValuePattern, valueToSearch, method);
        }

        private string GetPartOfXPathForText(string findText, string method = Method.Contains)
        {
            var textToSearch = toSearchCase(findText).ToXPathEscapedValue();
            return GetContainsPartOfXPathForText(TextPattern, textToSearch, method);
        }

        private string GetContainsPartOfXPathForText(string pattern, string findText, string method = Method.Contains)
        {
            if (!string.IsNullOrEmpty(findText))
            {
                // An empty escaped search string gives null, so that part drops out of the union.
                return method == Method.EndsWith ? XPathEndsWithExpression(pattern, findText) : $"{method}({pattern}, {findText})";
            }

            return null;
        }

        /// <summary>
        /// Turns a value containing &amp;&amp; wildcard tokens into an XPath condition on name.
        /// Returns false when value is null or holds no wildcard token.
        /// </summary>
        public static bool TryToXPathWithWildCardString(string name, string value, out string xpath)
        {
            xpath = "";

            const string separator = " and ";
            const string anyMarker = GlobalConstants.WILDCARD_TOKEN_WRAP;

            var listTokens = value?.SplitTokens(anyMarker)?.ToList();

            var tokenName = name;
            var startWith = "";
            var endWith = "";

            if (listTokens != null)
            {
                if (listTokens.Any(x => x.SurroundedBy(anyMarker, StringComparison.OrdinalIgnoreCase)))
                {
                    var indexMax = listTokens.Count - 1;
                    var lastLiteralIndex = listTokens.FindLastIndex(x => !x.SurroundedBy(anyMarker, StringComparison.OrdinalIgnoreCase));

                    for (var i = 0; i < listTokens.Count; i++)
                    {
                        var token = listTokens[i];

                        if (token.SurroundedBy(anyMarker, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        token = token.ToXPathEscapedValue();

                        var parentTokenName = tokenName;
                        // Each literal token narrows the expression to the text after that token,
                        // so later tokens are matched after earlier ones.
                        tokenName = "substring-after(" + tokenName + "," + token + ")";

                        // A literal first token anchors the start, and a literal last token
                        // anchors the end.
                        if (i == 0)
                        {
                            startWith = $"starts-with({name},{token})";
                        }
                        else if (i == indexMax)
                        {
                            endWith = XPathEndsWithExpression(parentTokenName, token);
                        }
                        else if (i == lastLiteralIndex)
                        {
                            endWith = $"contains({parentTokenName},{token})";
                        }
                        else
                        {
                            endWith = tokenName ?? "";
                        }

                    }

                    var join = startWith.NotIsNullOrEmpty() && endWith.NotIsNullOrEmpty() ? separator : "";

                    xpath = startWith + join + endWith;

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// XPath 1.0 has no ends-with function, so the tail of name is compared. For name "abcde"
        /// and value "de", substring starts at 5-2+1=4 and gives "de".
        /// </summary>
        public static string XPathEndsWithExpression(string name, string value)
            => $"substring({name}, string-length({name}) - string-length({value}) +1) = {value}";
    }
}

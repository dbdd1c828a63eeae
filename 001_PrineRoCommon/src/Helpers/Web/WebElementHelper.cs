using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PrineRo.Common.Extensions;

namespace PrineRo.Common.Helpers.Web
{
    /// <summary>
    /// Static helpers that turn element attributes (a markup string, a dictionary or a one-item
    /// collection of dictionaries) into string dictionaries and read the inline style.
    /// </summary>
    public class WebElementHelper
    {
        private static readonly string[] CssSeparators = { CssSeparator };
        private static readonly string[] CssKeyValueSeparators = { CssKeyValueSeparator };

        private const string Style = "style";
        private const string CssKeyValueSeparator = ":";
        private const string CssSeparator = ";";

        public static Dictionary<string, string> ParseAttributes(object attributes)
        {
            // A non-empty collection contributes only its first item; an item that is not a
            // Dictionary<string, object> is passed on as null and yields an empty result.
            if (attributes is ReadOnlyCollection<object> selectResponseArray && selectResponseArray.Any())
            {
                return ParseAttributes(selectResponseArray[0] as Dictionary<string, object>);
            }

            if (attributes is Dictionary<string, object> selectResponseValue && selectResponseValue.Any())
            {
                return ParseAttributes(selectResponseValue);
            }

            // Any other object, or an empty collection or dictionary, is cast to string;
            // non-strings become null and give an empty dictionary.
            return ParseAttributes(attributes as string);
        }

        public static Dictionary<string, string> ParseAttributes(string attributes)
        {
            var result = new Dictionary<string, string>();
            if (attributes == null)
            {
                return result;
            }

            // Splitting on =" makes each item end with an attribute name and begin with the
            // previous value. For a="1" b="2" the items are a, 1" b and 2", giving a=1 and b=2.
            var items = attributes.Split(new[] { "=\"" }, StringSplitOptions.None);

            // The last item holds only the final value, so the loop stops one short and pairs each
            // item with the next.
            for (var i = 0; i < items.Length - 1; i++)
            {
                var param = items[i].Split(' ').LastOrDefault();
                var value = items[i + 1].Split('"').FirstOrDefault();

                if (!string.IsNullOrEmpty(param))
                {
                    result.TryAdd(param, value, true);
                }
            }

            return result;
        }

        public static Dictionary<string, string> ParseAttributes(Dictionary<string, object> attributes)
        {
            var result = new Dictionary<string, string>();
            if (attributes == null)
            {
                return result;
            }

            foreach (var item in attributes)
            {
                if (!(item.Value is string value))
                {
                    continue;
                }

                // Add throws on a duplicate key, but keys coming from a dictionary are already
                // unique.
                result.Add(item.Key, value);
            }

            return result;
        }

        public static Dictionary<string, string> GetCSS(Dictionary<string, string> attributes)
        {
            var cssProperties = new Dictionary<string, string>();
            if (attributes == null)
            {
                return cssProperties;
            }

            if (!attributes.TryGetValue(Style, out var styleValue))
            {
                return cssProperties;
            }

            // Empty entries are dropped, so "color:red;;" gives a single property.
            var items = styleValue.Split(CssSeparators, StringSplitOptions.RemoveEmptyEntries);

            foreach (var property in items)
            {
                var trimmedProperty = property.Trim();
                // Only the first colon splits key from value, so a value that contains colons
                // stays whole.
                var index = trimmedProperty.IndexOf(CssKeyValueSeparator, StringComparison.Ordinal);
                if (index < 0)
                {
                    continue;
                }

                var key = trimmedProperty.Substring(0, index);
                var value = index == trimmedProperty.Length ? string.Empty : trimmedProperty.Substring(index + 1);

                if (value.EndsWith(CssSeparator))
                {
                    value = value.Length == 1 ? string.Empty : value.Substring(0, value.Length - 1);
                }

                cssProperties.TryAdd(key.Trim(), value.Trim(), true);
            }

            return cssProperties;
        }
    }
}

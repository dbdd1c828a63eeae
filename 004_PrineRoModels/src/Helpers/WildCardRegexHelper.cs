using System;
using System.Text.RegularExpressions;
using PrineRo.Models.Constants;

namespace PrineRo.Models.Helpers
{
    public class WildCardRegexHelper
    {
        private const string staticWildcard = "@@wildCard@@";

        /// <summary>
        /// Builds an anchored regex where each wildCard occurrence matches any text. Example: "a*b"
        /// with wildcard "*" and Equal gives "^a.*b$".
        /// </summary>
        public static string WildCardToRegular(string value, string wildCard,
            DesktopStringConditionEnum condition)
        {
            //Convert the Wildcard to a temporary static string
            var temp = value?.Replace(wildCard, staticWildcard);
            // A null value throws here. The wildCard must be non-empty, because string.Replace
            // rejects an empty search string.
            if (temp == null)
                throw new ArgumentOutOfRangeException(nameof(condition), condition, null);
            // Each "Not" condition gets the same pattern as its positive form; the regex itself
            // carries no negation.
            switch (condition)
            {
                case DesktopStringConditionEnum.Equal:
                case DesktopStringConditionEnum.NotEqual:
                    // The placeholder has no regex metacharacters, so it survives Regex.Escape and
                    // can then become ".*".
                    return "^" + Regex.Escape(temp).Replace(staticWildcard, ".*") + "$";
                case DesktopStringConditionEnum.Contains:
                case DesktopStringConditionEnum.NotContains:
                    return "^.*" + Regex.Escape(temp).Replace(staticWildcard, ".*") + ".*$";
                case DesktopStringConditionEnum.StartWith:
                case DesktopStringConditionEnum.NotStartWith:
                    return "^" + Regex.Escape(temp).Replace(staticWildcard, ".*") + ".*$";
                case DesktopStringConditionEnum.EndWith:
                    return "^.*" + Regex.Escape(temp).Replace(staticWildcard, ".*") + "$";
                default:
                    throw new ArgumentOutOfRangeException(nameof(condition), condition, null);
            }
        }
    }
}

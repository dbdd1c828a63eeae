using System;
using System.Collections.Generic;

namespace PrineRo.Common.Helpers
{
    public static class NameHelper
    {
        public const string CopySuffix = " - Copy";

        /// <summary>
        /// Returns fieldName plus one more than the highest number found after the space-stripped
        /// prefix. With "Field1", "Field 3" and "Other" the result is "Field 4". A non-numeric
        /// remainder counts as 0, and an empty list gives "Field 1".
        /// </summary>
        public static string GetOriginalFieldName(List<string> availableFields, string fieldName = "Field ")
        {
            var fieldNameWithoutSpaces = fieldName.Replace(" ", "");

            var lastIndex = 0;
            foreach (var availableField in availableFields)
            {
                if (!availableField.StartsWith(fieldNameWithoutSpaces))
                {
                    continue;
                }

                int.TryParse(
                    s: availableField.Replace(fieldNameWithoutSpaces, "").Replace(" ", ""),
                    result: out var availableFieldIndex);

                lastIndex = Math.Max(availableFieldIndex, lastIndex);
            }

            lastIndex++;

            return $"{fieldName}{lastIndex}";
        }

        /// <summary>
        /// Loops until checkNameExists returns false. Without startWithIndex the candidates are
        /// "New", "New 1", "New 2"; with it they are "New 1", "New 2".
        /// </summary>
        public static string GetOriginalName(
            Func<string, bool> checkNameExists,
            string sourceName = "New",
            string suffix = "",
            bool startWithIndex = false)
        {
            var index = 1;
            var name = startWithIndex ? $"{sourceName}{suffix} {index++}" : sourceName;
            while (checkNameExists(name))
            {
                name = $"{sourceName}{suffix} {index++}";
            }

            return name;
        }

        /// <summary>
        /// GetOriginalName against the given titles, compared ignoring case as asset titles are.
        /// </summary>
        public static string GetOriginalTitle(IEnumerable<string> titles, string sourceName, string suffix)
        {
            var existing = new HashSet<string>(titles ?? new string[0], StringComparer.OrdinalIgnoreCase);
            return GetOriginalName(existing.Contains, sourceName, suffix);
        }

        /// <summary>
        /// Cuts at the last "conflicted", in any case, before appending the index. "Doc Conflicted
        /// 2" with index 3 keeps "Doc " and then appends " Conflicted 3". A null fileName gives "
        /// Conflicted 3".
        /// </summary>
        public static string GetConflictedName(string fileName, int index)
        {
            if (fileName != null && fileName.ToLower().Contains("conflicted"))
            {
                fileName = fileName.Substring(0, fileName.ToLower().LastIndexOf("conflicted"));
            }

            return $"{fileName} Conflicted {index}";
        }
    }
}

using System;
using System.Text.RegularExpressions;

namespace PrineRo.Common.Extensions
{
    public static class PathExtension
    {
        public static string ReplacePathVariables(this string path)
        {
            // Strings without "%" are returned unchanged without running the regex.
            if (!path.Contains("%"))
            {
                return path;
            }
            foreach (Match m in Regex.Matches(path, "%([A-Za-z0-9\\-]+)%"))
            {
                // For an undefined variable this is null, and Replace with null removes the
                // "%NAME%" text entirely.
                string value = Environment.GetEnvironmentVariable(m.Groups[1].Value);
                path = path.Replace(m.Value, value);
            }

            return path;
        }
    }
}

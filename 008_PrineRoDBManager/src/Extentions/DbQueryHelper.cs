using PrineRo.Common.Extensions;

namespace PrineRo.DB.Manager.Extentions
{
    public static class DbQueryHelper
    {
        /// <summary>
        /// Doubles single quotes for SQL literals; O'Brien becomes O''Brien. Null or blank input is
        /// returned as is.
        /// </summary>
        public static string EscapeSingleQuote(this string s)
        {
            if (!s.IsNullOrWhiteSpace())
            {
                return s.Replace("'", "''");
            }
            return s;
        }
    }
}

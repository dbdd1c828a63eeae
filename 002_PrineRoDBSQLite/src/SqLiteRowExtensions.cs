using System;

namespace PrineRo.DB.SQLite
{
    public static class SqLiteRowExtensions
    {
        /// <summary>
        /// Formats a Guid as a quoted SQL literal, for example
        /// '3f2504e0-4f89-11d3-9a0c-0305e82c3301'.
        /// </summary>
        public static string ToRowValue(this Guid guid)
        {
            return string.Format("'{0}'", guid);
        }

        /// <summary>
        /// A null value becomes the unquoted SQL keyword NULL.
        /// </summary>
        public static string ToRowValue(this Guid? guid)
        {
            return guid.HasValue ? guid.Value.ToRowValue() : "NULL";
        }
    }
}

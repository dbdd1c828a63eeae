using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Entities.Extentions
{
    public static class EnumListExtensions
    {
        /// <summary>
        /// Joins the numeric values in list order, e.g. [2, 1, 8] gives "2,1,8", the stored form of
        /// a report's GroupBy.
        /// </summary>
        public static string ConvertToStringFromEnumList<T>(this IEnumerable<T> values) where T : struct, Enum
        {
            return string.Join(",", values.Select(v => Convert.ToInt64(v)));
        }
    }
}

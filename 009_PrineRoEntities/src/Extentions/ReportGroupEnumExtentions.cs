using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Extentions
{
    public static class ReportGroupEnumExtentions
    {
        /// <summary>
        /// Stores a report's groups in order as their numbers joined by commas, e.g. "1,8".
        /// </summary>
        public static string ConvertToStringFromEnumList(this IEnumerable<ReportGroupEnum> groups)
        {
            return string.Join(",", groups.Select(e => ((int)e).ToString()));
        }
    }
}

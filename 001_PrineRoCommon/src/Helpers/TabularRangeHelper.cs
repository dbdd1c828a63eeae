using Newtonsoft.Json;

namespace PrineRo.Common.Helpers
{
    public static class TabularRangeHelper
    {
        /// <summary>
        /// Joins a tabular range and its first-row-header flag into one stored text, e.g. "A1:C5"
        /// and true give {"Range":"A1:C5","IsFirstRowHeader":true}.
        /// </summary>
        public static string Convert(string range, bool isFirstRowHeader)
        {
            return JsonConvert.SerializeObject(new { Range = range, IsFirstRowHeader = isFirstRowHeader });
        }
    }
}

using System.Collections.Generic;
using PrineRo.Models.Models.Report.Enums;

namespace PrineRo.Models.Models.AutomationRuns.ReportAggregation
{
    /// <summary>
    /// One node of a grouping tree: Key names the grouping level and Value the group's value at
    /// that level.
    /// </summary>
    public sealed class AutomationRunGroupAggregation
    {
        public AutomationRunGroupAggregation()
        {
        }

        public AutomationRunGroupAggregation(
            ReportGroupEnum key,
            object value)
        {
            Key = key;
            Value = value;
        }

        public ReportGroupEnum Key { get; set; }

        public object Value { get; set; }

        /// <summary>
        /// Null until assigned; no constructor creates this list.
        /// </summary>
        public List<AutomationRunGroupAggregation> Childs { get; set; }

        public int FailedCount { get; set; }

        public int PassedCount { get; set; }

        public int DoneCount { get; set; }
    }
}

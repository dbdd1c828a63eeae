using PrineRo.Models.Models.Report.Enums;

namespace PrineRo.Models.Models.AutomationRuns.ReportAggregation
{
    /// <summary>
    /// A path through the report groups, one level per node.
    /// </summary>
    public sealed class AutomationRunLoadOnDemand
    {
        public AutomationRunLoadOnDemand()
        {
        }

        public AutomationRunLoadOnDemand(ReportGroupEnum key, object value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Child gives the next, deeper level; it stays null on the last level of the path.
        /// </summary>
        public AutomationRunLoadOnDemand(ReportGroupEnum key, object value, AutomationRunLoadOnDemand child)
        {
            Key = key;
            Value = value;
            Child = child;
        }

        public ReportGroupEnum Key { get; set; }

        public object Value { get; set; }

        public AutomationRunLoadOnDemand Child { get; set; }
    }
}

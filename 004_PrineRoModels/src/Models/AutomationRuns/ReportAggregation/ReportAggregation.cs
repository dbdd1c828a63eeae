using System.Collections.Generic;

namespace PrineRo.Models.Models.AutomationRuns.ReportAggregation
{
    using Report.Enums;

    public sealed class ReportAggregation
    {
        /// <summary>
        /// Only the run list starts empty; AutomationRunGroupAggregation stays null until assigned.
        /// </summary>
        public ReportAggregation()
        {
            this.AutomationRunReportAggregation = new List<AutomationRunReportAggregation>();
        }

        public IList<AutomationRunGroupAggregation> AutomationRunGroupAggregation { get; set; }
        
        public IList<AutomationRunReportAggregation> AutomationRunReportAggregation { get; set; }

    }
}

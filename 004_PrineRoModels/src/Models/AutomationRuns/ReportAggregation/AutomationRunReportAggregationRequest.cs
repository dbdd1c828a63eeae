using System.Collections.Generic;
using PrineRo.Models.Models.Report;

namespace PrineRo.Models.Models.AutomationRuns.ReportAggregation
{
    public class AutomationRunReportAggregationRequest
    {
        /// <summary>
        /// Leaves Report and Group null until they are assigned.
        /// </summary>
        public AutomationRunReportAggregationRequest()
        {
        }

        /// <summary>
        /// Group holds the load-on-demand paths to load for the given report.
        /// </summary>
        public AutomationRunReportAggregationRequest(
            ReportM report,
            List<AutomationRunLoadOnDemand> group)
        {
            this.Report = report;
            this.Group = group;
        }

        public ReportM Report { get; set; }

        public List<AutomationRunLoadOnDemand> Group { get; set; }
    }
}

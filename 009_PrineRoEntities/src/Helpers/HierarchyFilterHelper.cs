using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities.Reports;

namespace PrineRo.Entities.Helpers
{
    /// <summary>
    /// Turns the hierarchy ids of a report's filters into filter rows keyed by the report.
    /// </summary>
    public static class HierarchyFilterHelper
    {
        public static List<ReportEnvironmentFilter> GetEnvironmentFilters(ReportFullInfo report)
        {
            return GetFilters<ReportEnvironmentFilter>(report.Id, report.EnvironmentFilter);
        }

        public static List<ReportSchedulesFilter> GetScheduleFilters(ReportFullInfo report)
        {
            return GetFilters<ReportSchedulesFilter>(report.Id, report.ScheduleFilter);
        }

        public static List<ReportFlowFilter> GetFlowFilters(ReportFullInfo report)
        {
            return GetFilters<ReportFlowFilter>(report.Id, report.FlowFilter);
        }

        /// <summary>
        /// The new() constraint lets each filter kind be built here; AssetId always carries the
        /// report Id.
        /// </summary>
        private static List<T> GetFilters<T>(Guid reportId, List<Guid> hierarchyIds) where T : ReportAssetFilter, new()
        {
            // A null id list gives no rows. Duplicate hierarchy ids give duplicate rows, and every
            // call makes fresh row Ids.
            return (hierarchyIds ?? new List<Guid>())
                .Select(e => new T { Id = Guid.NewGuid(), AssetId = reportId, HierarchyId = e })
                .ToList();
        }
    }
}

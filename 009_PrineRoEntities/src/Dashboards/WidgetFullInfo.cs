using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities.Abstraction.Filters;

namespace PrineRo.Entities.Dashboards
{
    /// <summary>
    /// A widget with its filters; each filter holds hierarchy ids and is stored in its own table.
    /// </summary>
    public class WidgetFullInfo : Widget
    {
        /// <summary>
        /// Each list holds hierarchy ids and may be null; the Get methods turn them into filter
        /// rows.
        /// </summary>
        public List<Guid> EnvironmentFilter { get; set; }

        public List<Guid> FlowFilter { get; set; }

        public List<Guid> ScheduleFilter { get; set; }

        public List<WidgetEnvironmentHierarchyFilter> GetEnvironmentFilters()
        {
            return GetFilters<WidgetEnvironmentHierarchyFilter>(EnvironmentFilter);
        }

        public List<WidgetFlowHierarchyFilter> GetFlowFilters()
        {
            return GetFilters<WidgetFlowHierarchyFilter>(FlowFilter);
        }

        public List<WidgetScheduleHierarchyFilter> GetScheduleFilters()
        {
            return GetFilters<WidgetScheduleHierarchyFilter>(ScheduleFilter);
        }

        /// <summary>
        /// A null list gives no rows. Each call makes new Ids, so two calls on the same list give
        /// rows with different Ids. For example, a FlowFilter with 2 ids gives 2 rows whose AssetId
        /// is this widget's Id.
        /// </summary>
        private List<T> GetFilters<T>(List<Guid> hierarchyIds) where T : HierarchyFilter, new()
        {
            return (hierarchyIds ?? new List<Guid>()).Select(e => new T { Id = Guid.NewGuid(), AssetId = Id, HierarchyId = e }).ToList();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Enums;
 using Calvanix.Migration.PrineRo2Calvanix.Entities;
 using PrineRo.Models.Models.Dashboard;
using PrineRo.Entities.Helpers;
using WidgetTypeEnum = PrineRo.Entities.Enums.WidgetTypeEnum;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Dashboards
{
    /// <summary>
    /// Map data of dashboard to new objects.
    /// </summary>
    internal static class DashboardsMapper
    {
        /// <summary>
        /// Map Dashboard Data
        /// </summary>
        /// <param name="dashboard">dashboard model</param>
        /// <returns>The new Dashboards data</returns>
        internal static DashboardHierarchyItem Map(DashboardM dashboard)
        {
            return new DashboardHierarchyItem
            {
                MetadataId = dashboard.Id,
                Title = dashboard.Title,
                ParentId = GlobalConstants.RootFolderId,
                Description = dashboard.Description,
                DateCreation = new DapperDateTimeOffset(dashboard.CreatedAt.UtcDateTimeAsUtcOffset()),
                DateModify = new DapperDateTimeOffset(dashboard.ModifiedAt.UtcDateTimeAsUtcOffset()),
                Type = EnumAssetHierarchyType.Dashboard,
            };
        }

        /// <summary>
        /// Map widgets data of dashboard.
        /// </summary>
        /// <param name="model">dasboard model</param>
        /// <param name="mapEnvironments">The map environments.</param>
        /// <param name="mapProjects">The map projects.</param>
        /// <param name="mapRunSchedule">The map run schedule.</param>
        /// <returns>dasboard widgest</returns>
        public static List<WidgetFullInfo> MapWidgets(
                        DashboardM model,
                        List<EnvironmentHierarchyMap> mapEnvironments,
                        List<ProjectHierarchyMap> mapProjects,
                        List<ScheduleHierarchyMap> mapRunSchedule)

        {
            // A null widget list gives a null result rather than an empty list, so callers must
            // allow for null.
            var widgets = model.WidgetList;

            if (widgets == null)
            {
                return null;
            }

            var result = widgets
                         .Select(b => MapWidget(b, model, mapEnvironments, mapProjects, mapRunSchedule))
                         .ToList();

            return result;
        }

        /// <summary>
        /// Maps the widget.
        /// </summary>
        /// <param name="widget">The source data.</param>
        /// <param name="model">The dasboard model.</param>        
        /// <param name="mapEnvironments">The map environments.</param>
        /// <param name="mapProjects">The map projects.</param>
        /// <param name="mapRunSchedule">The map run schedule.</param>
        /// <returns>The new Widget.</returns>
        private static WidgetFullInfo MapWidget(
            WidgetM widget,
            DashboardM model,
            List<EnvironmentHierarchyMap> mapEnvironments,
            List<ProjectHierarchyMap> mapProjects,
            List<ScheduleHierarchyMap> mapRunSchedule)
        {
            var result = new WidgetFullInfo
            {
                Id = widget.Id,
                ParentId = model.Id,
                NumberOfCases = widget.NumberOfCases,
                Title = widget.Title ?? "Widget",
                DateCreation = new DapperDateTimeOffset(widget.CreatedAt.UtcDateTimeAsUtcOffset()),
                DateModify = new DapperDateTimeOffset(widget.ModifiedAt.UtcDateTimeAsUtcOffset()),
                IsTimetaken = widget.IsTimetaken,
                TileSize = widget.TileSize,
                WidgetType = widget.WidgetType,
                Timespan = widget.Timespan,
                AggregationPeriod = widget.Aggregate
            };                        

            // Derived from the widget type rather than copied from the source, so it has to follow
            // the WidgetType assignment above.
            result.AggregationType = WidgetFactory.GetWidgetAggregationType(result.WidgetType);

            // A grid widget exported with zero cases gets a default of 3, so it never shows an
            // empty row count.
            if (result.WidgetType == WidgetTypeEnum.Grid && result.NumberOfCases == 0)
            {
                result.NumberOfCases = 3;
            }

            // Set env filters
            if (mapEnvironments != null && widget.EnvironmentIdList != null)
            {
                // Only source ids that have an entry in the environment map are kept, and each
                // becomes its new hierarchy id; unmatched ids are dropped.
                result.EnvironmentFilter = mapEnvironments
                                           .Where(
                                                b =>
                                                    widget.EnvironmentIdList?.Contains(b.ModelId)
                                                    ?? false)
                                           .Select(b => b.HierarchyId)
                                           .ToList();
                // Guid.Empty has no map entry, so it is carried over explicitly when the source
                // list holds it, and only once.
                if (!result.EnvironmentFilter.Contains(Guid.Empty) && widget.EnvironmentIdList.Contains(Guid.Empty))
                    result.EnvironmentFilter.Add(Guid.Empty);
            }

            // Set projet filter
            if (mapProjects != null)
            {
                // A non-null empty list is set whenever a project map is given, even when the
                // widget has no project or the project has no match.
                result.FlowFilter = new List<Guid>();
                if (widget.ProjectId.HasValue)
                {
                    // Equals on the nullable ProjectId compares by value, so a matching Guid is
                    // found despite the nullable wrapper.
                    var projectInfo = mapProjects.FirstOrDefault(e => e.ModelId.Equals(widget.ProjectId));

                    var projectId = projectInfo?.HierarchyId;
                    if (projectId != null)
                    {
                        result.FlowFilter.Add(projectId.Value);
                    }
                }
            }

            // Set schedule filter
            if (mapRunSchedule != null)
            {
                // Like the project filter, this list is empty rather than null when a map is given
                // but nothing matches.
                result.ScheduleFilter = new List<Guid>();
                if (widget.ScheduleId != null)
                {
                    var scheduleInfo = mapRunSchedule.FirstOrDefault(e => e.ModelId.Equals(widget.ScheduleId));

                    var scheduleId = scheduleInfo?.HierarchyId;
                    if (scheduleId != null)
                    {
                        result.ScheduleFilter.Add(scheduleId.Value);
                    }

                    // Add fake schedule
                    if (!result.ScheduleFilter.Contains(Guid.Empty) && widget.ScheduleId.Equals(Guid.Empty))
                    {
                        // An empty schedule id has no map entry, so it is kept as Guid.Empty
                        // instead of being lost, and is added at most once.
                        result.ScheduleFilter.Add(Guid.Empty);
                    }
                }
            }
            // Environment, project and schedule filters stay null when their map is null, which is
            // different from an empty list.
            return result;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using PrineRo.Entities;
using PrineRo.Entities.Extentions;
using PrineRo.Entities.Reports;
using PrineRo.Models.Models.Dashboard.Enums;
using PrineRo.Models.Models.Report;

namespace Calvanix.Migration.PrineRo2Calvanix.Extensions
{
    internal static class ReportFilterExtensions
    {
        /// <summary>
        /// Copies the old filter and groupings onto the report, translating old ids to hierarchy
        /// ids through the maps. A null map leaves that filter untouched.
        /// </summary>
        public static void SetFilter(this ReportFullInfo report, ReportFilterM filter, ReportGroupM[] groups,
            List<EnvironmentHierarchyMap> mapEnvironments, List<ProjectHierarchyMap> mapCases,
            List<ProjectHierarchyMap> mapProjects, List<ScheduleHierarchyMap> mapRunSchedules)
        {

            var commonFilter = new ReportCommonFilter
            {
                Id = report.Id,
                IsTimespan = filter.TimespanRange.HasValue,
                TimespanRange = (PrineRo.Entities.Enums.ReportFilterTimespanEnum?)filter.TimespanRange,
                CustomRangeFrom = filter.CustomRangeFrom,
                IsRuntime = filter.RuntimeLowerThan.HasValue,
                RuntimeLowerThan = filter.RuntimeLowerThan,
                RuntimeGreaterThan = filter.RuntimeGreaterThan
            };

            report.CommonFilter = commonFilter;

            // Groups are sorted by Order and Schedules groups are dropped. Tasks becomes TestSet,
            // and other values are matched by name, with an unknown name becoming 0.
            if (groups != null && groups.Any())
            {
                report.GroupBy = groups.OrderBy(it => it.Order).Where(b => b.GroupBy != PrineRo.Models.Models.Report.Enums.ReportGroupEnum.Schedules).Select(b => b.GroupBy == PrineRo.Models.Models.Report.Enums.ReportGroupEnum.Tasks
                        ? PrineRo.Entities.Enums.ReportGroupEnum.TestSet
                        : Enum.TryParse(b.GroupBy.ToString(), out PrineRo.Entities.Enums.ReportGroupEnum v) ? v : 0).ToArray().ConvertToStringFromEnumList();
            }

            if (filter.ResultStatus != null && filter.ResultStatus.Any())
            {
                // Statuses are matched by name and OR-ed into one flags value. An unknown name
                // adds 0, so it contributes nothing.
                report.CommonFilter.ResultStatus = filter.ResultStatus.Select(b => Enum.TryParse(b.ToString(), out PrineRo.Entities.Enums.AggregationStatusEnum v) ? v : 0).Aggregate((e, i) => e | i);
            }

            if (mapEnvironments != null && filter.EnvironmentIdList != null)
            {
                report.EnvironmentFilter = mapEnvironments.Where(b => filter.EnvironmentIdList.Contains(b.ModelId)).Select(b => b.HierarchyId).ToList();
                // Guid.Empty has no map entry but is kept if the old filter held it, and it is
                // added only once.
                if (!report.EnvironmentFilter.Contains(Guid.Empty) && filter.EnvironmentIdList.Contains(Guid.Empty))
                    report.EnvironmentFilter.Add(Guid.Empty);
            }

            if (mapRunSchedules != null && filter.ScheduleIdList != null)
            {
                report.ScheduleFilter = mapRunSchedules.Where(b => filter.ScheduleIdList.Contains(b.ModelId)).Select(b => b.HierarchyId).ToList();
                if (!report.ScheduleFilter.Contains(Guid.Empty) && filter.ScheduleIdList.Contains(Guid.Empty))
                    report.ScheduleFilter.Add(Guid.Empty);
            }

            // A null CaseIdList matches nothing, which gives an empty list.
            if (mapCases != null)
            {
                report.FlowFilter = mapCases.Where(b => filter.CaseIdList?.Contains(b.ModelId) ?? false).Select(b => b.HierarchyId).ToList();
            }

            // Project matches are appended after case matches, so FlowFilter holds both kinds.
            if (mapProjects != null)
            {
                if (report.FlowFilter == null)
                {
                    report.FlowFilter = new List<Guid>();
                }
                var flows = mapProjects.Where(b => filter.ProjectIdList?.Contains(b.ModelId) ?? false).Select(b => b.HierarchyId).ToList();
                report.FlowFilter.AddRange(flows);
            }
        }
    }
}

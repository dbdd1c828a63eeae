using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Entities.Schedules
{
    /// <summary>
    /// A schedule with its rows from the other schedule tables; Flows and Environments hold hierarchy ids.
    /// </summary>
    public class ScheduleFullInfo : ScheduleInfo
    {
        public List<Guid> Flows { get; set; }

        public List<Guid> Environments { get; set; }

        public List<ScheduleVariable> Variables { get; set; }

        public List<ScheduleAction> Actions { get; set; }

        public List<ScheduleHistory> History { get; set; }

        /// <summary>
        /// Copies every ScheduleInfo field; Flows, Environments, Variables, Actions and History
        /// stay null. A new ScheduleInfo field must be added here too.
        /// </summary>
        public static ScheduleFullInfo FromInfo(ScheduleInfo info)
        {
            return new ScheduleFullInfo
            {
                Id = info.Id,
                Title = info.Title,
                Description = info.Description,
                Type = info.Type,
                IsDeleted = info.IsDeleted,
                DateCreation = info.DateCreation,
                DateModify = info.DateModify,
                IsEnabled = info.IsEnabled,
                IsScheduled = info.IsScheduled,
                LastRunTime = info.LastRunTime,
                Repeat = info.Repeat,
                RepeatMinutes = info.RepeatMinutes,
                DayOfWeek = info.DayOfWeek,
                DailyWindowPeriodStart = info.DailyWindowPeriodStart,
                DailyWindowPeriodEnd = info.DailyWindowPeriodEnd,
                EnvironmentParallelization = info.EnvironmentParallelization,
                IsStopAfterElapsedInterval = info.IsStopAfterElapsedInterval,
                StopIntervalMinutes = info.StopIntervalMinutes
            };
        }

        public List<ScheduleFlow> GetScheduleFlows()
        {
            // Null Flows gives an empty list; every call makes fresh row Ids, so two calls yield
            // rows that differ only in Id. AssetId is this schedule's Id.
            return (Flows ?? new List<Guid>()).Select(e => new ScheduleFlow { Id = Guid.NewGuid(), AssetId = Id, HierarchyId = e }).ToList();
        }

        public List<ScheduleEnvironment> GetScheduleEnvironments()
        {
            // Works as GetScheduleFlows; duplicate ids in Environments give duplicate rows.
            return (Environments ?? new List<Guid>()).Select(e => new ScheduleEnvironment { Id = Guid.NewGuid(), AssetId = Id, HierarchyId = e }).ToList();
        }
    }
}

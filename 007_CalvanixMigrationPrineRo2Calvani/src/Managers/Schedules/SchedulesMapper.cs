using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Managers;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Schedules;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Environments;
using PrineRo.Models.Models.RunSchedules;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Calvanix.Migration.PrineRo2Calvanix.Entities;
using PrineRo.Entities;
using PrineRo.Common.Constants;
using PrineRo.Entities.Reports;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Schedules
{
    internal static class SchedulesMapper
    {
        /// <summary>
        /// Copies a schedule model into its database form. Actions, history and variables get fresh
        /// ids and point back to the schedule through model.Id.
        /// </summary>
        internal static ScheduleFullInfo Map(RunScheduleM model, List<EnvironmentHierarchyMap> mapEnvironments, List<ProjectHierarchyMap> mapCases, List<ProjectHierarchyMap> mapProjects)
        {
            var info = new ScheduleFullInfo();

            info.Id = model.Id;
            info.Title = model.Title;
            info.Description = model.Description;
            info.Type = EnumAssetHierarchyType.Schedule;
            info.DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset());
            info.DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset());
            info.DailyWindowPeriodEnd = model.DailyWindow.End;
            info.DailyWindowPeriodStart = model.DailyWindow.Start;
            info.IsStopAfterElapsedInterval = model.StopIfExceedingThreshold;
            info.IsScheduled = model.IsScheduled;
            info.IsEnabled = model.IsEnabled;
            // The weekday value passes through a byte, so both enums must share the same numeric
            // values.
            info.DayOfWeek = (Weekday)(byte)model.Weekday;
            info.EnvironmentParallelization = model.SelectedEnvironmentParallelization;
            info.Repeat = model.Repeat;
            // Intervals are stored as fractional minutes, e.g. 90 seconds becomes 1.5.
            info.RepeatMinutes = model.RepeatInterval.TotalMinutes;
            info.StopIntervalMinutes = model.RunThreshold.TotalMinutes;
            var lastRunTime = model.LastRunTime;
            if (lastRunTime.HasValue)
            {
                // The stored time is treated as UTC without any conversion; only its Kind changes.
                lastRunTime = DateTime.SpecifyKind(lastRunTime.Value, DateTimeKind.Utc);
                info.LastRunTime = lastRunTime;
            }

            info.Actions = new List<ScheduleAction>();
            // Actions may be null in the source, but History and Variables must not be, or ForEach
            // throws.
            model.Actions?.ForEach(b =>
                    {
                    info.Actions.Add(new ScheduleAction
                {
                        Id = Guid.NewGuid(),
                        Action = b.Action,
                        ScheduleId = model.Id,
                        AutomationRunFolder = b.AutomationRunFolder,
                        Condition = b.Condition,
                        EmailBody = b.EmailBody,
                        EmailSubject = b.EmailSubject,
                        EmailTo = b.EmailTo,
                        HttpRequestHeaders = b.HttpRequestHeaders,
                        HttpRequestPost = b.HttpRequestPost,
                        HttpRequestUrl = b.HttpRequestUrl,
                        PowershellPassword = b.PowershellPassword,
                        PowershellScript = b.PowershellScript,
                        PowershellUser = b.PowershellUser,
                        Quantity = b.Quantity
                    });
                });

            info.History = new List<ScheduleHistory>();
            model.History.ForEach(b =>
                    {
                    info.History.Add(new ScheduleHistory
                {
                        Id = Guid.NewGuid(),
                        DateTime = new DapperDateTimeOffset(b.DateTime.UtcDateTimeAsUtcOffset()),
                        Event = b.Event,
                        ScheduleId = model.Id
                    });
                });

            info.Variables = new List<ScheduleVariable>();
            model.Variables.ForEach(b =>
                {
                    info.Variables.Add(new ScheduleVariable
                {
                        Id = Guid.NewGuid(),
                        Name = b.Key,
                        Value = b.Value,
                        ScheduleId = model.Id
                });
                });
            if (mapEnvironments != null)
                        {
                if (model.EnvironmentIds != null && model.EnvironmentIds.Any())
                        {
                    // Environment ids missing from the map are dropped without notice.
                    info.Environments = mapEnvironments.Where(b => model.EnvironmentIds.Contains(b.ModelId)).Select(b=>b.HierarchyId).ToList();
                        }
                    }

            if (mapCases != null)
                    {
                if (model.CaseIds != null && model.CaseIds.Any())
            {
                    // Case ids missing from the map are dropped, which can leave an empty but
                    // non-null Flows list.
                    info.Flows = mapCases.Where(b => model.CaseIds.Contains(b.ModelId)).Select(b=>b.HierarchyId).ToList();
                }
            }
            if (mapProjects != null)
            {
                // The project is used as the flow only when no case list was mapped; an empty list
                // made from cases still blocks this fallback.
                if (info.Flows == null)
                {
                    info.Flows = new List<Guid>();
                    var flowId = mapProjects.FirstOrDefault(e => e.ModelId.Equals(model.ProjectId))?.HierarchyId;

                    // If the project is not in the map, Flows stays an empty list.
                    if (flowId != null)
                {
                        info.Flows.Add((Guid) flowId);
                    }
                }
            }
            return info;
        }
    }
}

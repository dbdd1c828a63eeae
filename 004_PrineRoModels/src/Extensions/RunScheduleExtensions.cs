using System;
using System.Linq;
using System.Collections.Generic;
using PrineRo.Common.Extensions;
using PrineRo.Entities.Schedules;
using PrineRo.Models.Models.RunSchedules;

namespace PrineRo.Models.Extensions
{
    /// <summary>
    /// Works out the next start of a scheduled run, kept to the allowed weekdays and the daily time
    /// window.
    /// </summary>
    public static class RunScheduleExtensions
    {
        /// <summary>
        /// Returns the next start in UTC, or null when the schedule is disabled, unscheduled, or
        /// should not start again yet.
        /// </summary>
        public static DateTime? NextRunTime(this RunScheduleM runSchedule, RunScheduleStatusEnum status)
        {
            if (!runSchedule.IsEnabled || !runSchedule.IsScheduled)
                return null;
            var lastRunLocalTime = runSchedule.LastRunTime?.ToLocalTime();
            switch (runSchedule.Repeat)
            {
                // While the previous run has not finished there is no next time; once it has, the
                // run is due now, within the window.
                case RunScheduleRepeatEnum.AfterPreviousFinishes:
                    return status != RunScheduleStatusEnum.Finished
                        ? null
                        : AdjustNextRunTime(runSchedule, DateTimeOffset.Now);

                // A one-off schedule runs only if it has never run before.
                case RunScheduleRepeatEnum.None:
                    return lastRunLocalTime != null
                        ? null
                        : AdjustNextRunTime(runSchedule, DateTimeOffset.Now);

                case RunScheduleRepeatEnum.Interval:
                    // Counts from the last run, e.g. a last run at 09:00 with a 2-hour interval
                    // gives 11:00; with no last run it starts now.
                    var nextRunTime = lastRunLocalTime != null
                        ? new DateTimeOffset(lastRunLocalTime.Value.Add(runSchedule.RepeatInterval))
                        : DateTimeOffset.Now;

                    return AdjustNextRunTime(runSchedule, nextRunTime);

                default:
                    throw new NotSupportedException(runSchedule.Repeat.ToString());
            }
        }

        private static DateTime? AdjustNextRunTime(RunScheduleM runSchedule, DateTimeOffset nextRunTime)
        {
            var daysOfWeek = runSchedule.Weekday.ToDaysOfWeek();
            var dailyWindow = runSchedule.DailyWindow;
            var localNextRunTime = AdjustNextRunTime(
                daysOfWeek,
                dailyWindow,
                nextRunTime);
            // A time already past is moved to now, kept to the window, so an overdue run starts as
            // soon as allowed instead of being skipped.
            if(localNextRunTime != null && localNextRunTime < DateTime.Now)
            {
                localNextRunTime = AdjustNextRunTime(daysOfWeek, dailyWindow, DateTimeOffset.Now);
            }
            return localNextRunTime?.UtcDateTime;
        }

        public static DateTimeOffset? AdjustNextRunTime(
            IReadOnlyCollection<DayOfWeek> daysOfWeek,
            DailyWindowPeriod dailyWindow,
            DateTimeOffset nextRunTime)
        {
            // With no allowed weekday no run can be placed.
            if (!daysOfWeek.Any())
                return null;

            var nextRunTimeDayTime = nextRunTime.TimeOfDay;
            // Before or exactly at the window start, snap to the start; after the window end, move
            // to the next day's start; inside the window, keep the time. E.g. window 08:00-18:00:
            // 19:30 Monday becomes 08:00 Tuesday.
            if (dailyWindow.Start >= nextRunTimeDayTime)
            {
                nextRunTime = nextRunTime.Date.Add(dailyWindow.Start);
            }
            else if (dailyWindow.End < nextRunTimeDayTime)
            {
                nextRunTime = nextRunTime.Date.AddDays(1).Add(dailyWindow.Start);
            }

            // Steps a day at a time to an allowed weekday, always at the window start.
            while (!daysOfWeek.Contains(nextRunTime.DayOfWeek))
            {
                nextRunTime = nextRunTime.AddDays(1);
                nextRunTime = nextRunTime.Date.Add(dailyWindow.Start);
            }

            return nextRunTime;
        }
    }
}

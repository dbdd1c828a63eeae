using System;
using PrineRo.Common.Constants;

namespace PrineRo.Entities.Schedules
{
    /// <summary>
    /// The stored schedule; Title, Description and Type come from its metadata row, the dates from its hierarchy node.
    /// </summary>
    public class ScheduleInfo : Asset
    {
        public bool IsEnabled { get; set; }

        public bool IsScheduled { get; set; }

        public DateTimeOffset? LastRunTime { get; set; }

        public RunScheduleRepeatEnum Repeat { get; set; }

        public double RepeatMinutes { get; set; }

        public Weekday DayOfWeek { get; set; }

        public TimeSpan DailyWindowPeriodStart { get; set; }

        public TimeSpan DailyWindowPeriodEnd { get; set; }

        public EnvironmentParallelization EnvironmentParallelization { get; set; }

        public bool IsStopAfterElapsedInterval { get; set; }

        public double StopIntervalMinutes { get; set; }
    }
}

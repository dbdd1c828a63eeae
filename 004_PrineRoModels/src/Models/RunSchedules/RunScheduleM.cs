using PrineRo.Common.Constants;
using PrineRo.Entities.Schedules;
using PrineRo.Models.Models.Assets;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Models.RunSchedules
{
    /// <summary>
    /// A stored schedule: which cases run on which environments, when, how often, and what
    /// happens after a run.
    /// </summary>
    public class RunScheduleM : AssetM
    {
        public Guid ProjectId { get; set; }

        public List<Guid> CaseIds { get; set; }

        public List<Guid> EnvironmentIds { get; set; }

        public EnvironmentParallelization SelectedEnvironmentParallelization { get; set; }

        public bool IsDisplayedInScheduleList { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsScheduled { get; set; }

        public Weekday Weekday { get; set; }

        public DailyWindowPeriod DailyWindow { get; set; }

        public RunScheduleRepeatEnum Repeat { get; set; }

        public TimeSpan RepeatInterval { get; set; }

        /// <summary>
        /// With StopIfExceedingThreshold, a run taking longer than RunThreshold is stopped.
        /// </summary>
        public bool StopIfExceedingThreshold { get; set; }

        public TimeSpan RunThreshold { get; set; }

        public DateTime? LastRunTime { get; set; }

        public Dictionary<string, string> Variables { get; set; }

        public List<RunScheduleActionM> Actions { get; set; }

        public List<RunScheduleHistoryM> History { get; set; }
    }
}

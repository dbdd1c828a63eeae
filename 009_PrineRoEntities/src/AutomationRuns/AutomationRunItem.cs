using System;
using PrineRo.Entities.Constants;

namespace PrineRo.Entities.AutomationRuns
{
    /// <summary>
    /// One flow run on one environment; ScheduleId is read from the run and not stored here.
    /// </summary>
    public class AutomationRunItem : BaseAutomationRunItem
    {
        public Guid ScheduleId { get; set; }

        public Guid EnvironmentId { get; set; }

        public FlowStatusEnum Status { get; set; }

        public TimeSpan Elapsed { get; set; }

        public DateTimeOffset FirstFrameTimeStamp { get; set; }

        public int ResolutionWidth { get; set; }

        public int ResolutionHeight { get; set; }
    }
}

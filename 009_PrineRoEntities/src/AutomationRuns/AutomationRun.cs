using System;

namespace PrineRo.Entities.AutomationRuns
{
    /// <summary>
    /// One start of a schedule or preview; its flow runs are AutomationRunItem rows.
    /// </summary>
    public class AutomationRun : BaseAsset
    {
        public Guid ScheduleId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public int RunType { get; set; }
    }
}

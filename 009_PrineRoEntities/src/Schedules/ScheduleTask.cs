using System;

namespace PrineRo.Entities.Schedules
{
    /// <summary>
    /// Names the two columns that tie schedule rows to their schedule: AssetId in the filter tables, ScheduleId in the others.
    /// </summary>
    public class ScheduleTask
    {
        public Guid AssetId { get; set; }

        public Guid ScheduleId { get; set; }
    }
}

using System;

namespace PrineRo.Entities.Schedules
{
    public class ScheduleVariable : BaseAsset
    {
        public Guid ScheduleId { get; set; }

        /// <summary>
        /// Nothing here makes Name unique within a schedule.
        /// </summary>
        public string Name { get; set; }

        public string Value { get; set; }
    }
}

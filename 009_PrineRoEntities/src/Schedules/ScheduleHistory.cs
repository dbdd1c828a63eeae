using System;
using PrineRo.Entities.BusinessEntities;

namespace PrineRo.Entities.Schedules
{
    public class ScheduleHistory : BaseAsset
    {
        public ScheduleHistory()
        {
        }

        public ScheduleHistory(Guid scheduleId, RunScheduleEventEnum @event, DapperDateTimeOffset dateTime)
        {
            // Each entry gets a new Id.
            Id = Guid.NewGuid();
            ScheduleId = scheduleId;
            // Stored as the enum name, so older rows keep a member's old name after a rename.
            Event = @event.ToString();
            DateTime = dateTime;
        }

        public Guid ScheduleId { get; set; }

        public DapperDateTimeOffset DateTime { get; set; }

        public string Event { get; set; }
    }
}

using System;
using PrineRo.Entities.BusinessEntities;

namespace PrineRo.Entities.Environments
{
    /// <summary>
    /// A usage record with the schedule and user names resolved for display.
    /// </summary>
    public class EnvironmentUsageInfoItem
    {
        public Guid Id { get; set; }

        public Guid EnvironmentId { get; set; }

        public Guid? ScheduleId { get; set; }

        public string ScheduleName { get; set; }

        public string UserName { get; set; }

        public int UsageType { get; set; }

        public DapperDateTimeOffset DateUsage { get; set; }
    }
}

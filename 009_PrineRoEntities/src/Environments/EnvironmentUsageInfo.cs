using System;
using PrineRo.Entities.BusinessEntities;

namespace PrineRo.Entities.Environments
{
    /// <summary>
    /// One use of an environment, by a schedule or a user; kept in the audit database.
    /// </summary>
    public class EnvironmentUsageInfo : BaseAsset
    {
        public Guid EnvironmentId { get; set; }

        public Guid? ScheduleId { get; set; }

        public Guid? UserId { get; set; }

        public int UsageType { get; set; }

        public DapperDateTimeOffset DateUsage { get; set; }
    }
}

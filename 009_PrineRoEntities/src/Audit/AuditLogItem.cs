using System;
using PrineRo.Entities.Audit.Enums;

namespace PrineRo.Entities.Audit
{
    /// <summary>
    /// One audit log row; Timestamp holds UTC ticks. EditorName is filled on read and not stored.
    /// </summary>
    public class AuditLogItem : BaseAsset
    {
        public AuditEventType AuditEventType { get; set; }

        public long Timestamp { get; set; }

        public Guid? AssetId { get; set; }

        public string Asset { get; set; }

        public AuditorType AuditorType { get; set; }

        public Guid? EditorId { get; set; }

        public string EditorName { get; set; }

        public string EditorIP { get; set; }

        public string EditorHost { get; set; }

        public string Details { get; set; }

        public Guid? ScheduleFlowId { get; set; }

        public Guid? ScheduleEnvironmentId { get; set; }
    }
}

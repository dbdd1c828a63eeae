using System.Collections.Generic;
using System.Linq;

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Audit.Enums;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Audit log reads ordered by Timestamp.
    /// </summary>
    internal class AuditLogEntityManager : AuditDBManager<AuditLogItem>, IAuditLogEntityManager
    {
        public AuditLogEntityManager(IAuditDBSession session) : base(session)
        {
        }

        public IEnumerable<AuditLogItem> GetLimited(int limit)
        {
            // Newest entries first, at most limit rows.
            var cmd = $"SELECT * FROM {nameof(AuditLogItem)} ORDER BY {nameof(AuditLogItem.Timestamp)} DESC LIMIT {limit}";
            return Session.Query.Get<AuditLogItem>(Session.Connection, cmd);
        }

        public IEnumerable<AuditLogItem> GetByRange(System.DateTimeOffset from, System.DateTimeOffset to)
        {
            // Timestamps are compared as ticks, and both ends of the range are included.
            var cmd = $"SELECT * FROM {nameof(AuditLogItem)} WHERE {nameof(AuditLogItem.Timestamp)} >= {from.Ticks} AND {nameof(AuditLogItem.Timestamp)} <= {to.Ticks}";
            return Session.Query.Get<AuditLogItem>(Session.Connection, cmd);
        }

        public AuditLogItem GetFirstByEventType(AuditEventType eventType)
        {
            // Oldest entry of the given type, matched on the enum's integer value.
            var cmd = $"SELECT * FROM {nameof(AuditLogItem)} WHERE {nameof(AuditLogItem.AuditEventType)}={(int)eventType} \r\n" +
                      $"ORDER BY {nameof(AuditLogItem.Timestamp)} LIMIT 1";

            // Null when no entry of that type exists.
            return Session.Query.Get<AuditLogItem>(Session.Connection, cmd).FirstOrDefault();
        }
    }
}

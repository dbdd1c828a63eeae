using System;
using System.Collections.Generic;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Audit.Enums;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
	public interface IAuditLogEntityManager : IBaseEntityManager<AuditLogItem>, IBaseDBSessionManager
	{
        /// <summary>
        /// Returns at most limit entries.
        /// </summary>
        IEnumerable<AuditLogItem> GetLimited(int limit);
        IEnumerable<AuditLogItem> GetByRange(DateTimeOffset from, DateTimeOffset to);

        /// <summary>
        /// Returns the first entry of the given event type.
        /// </summary>
        AuditLogItem GetFirstByEventType(AuditEventType eventType);
    }
}

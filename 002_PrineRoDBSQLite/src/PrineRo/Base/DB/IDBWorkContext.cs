using System;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.EditorMessages;
using PrineRo.Entities.RevisionHistory.Abstraction;

namespace PrineRo.Base.DB
{
    public interface IDBWorkContext
    {
        IDBSession DBSession { get; }

        AuthorizedMessageContext MessageContext { get; }

        IRevisionHistoryInfo RevisionInfo { get; }

        AuditList AuditLogItems { get; }

        void GenerateLogItem(AuditEventType eventType, Guid? assetId, string details = null);

        /// <summary>
        /// This overload records an event that is not tied to any asset.
        /// </summary>
        void GenerateLogItem(AuditEventType eventType, string details = null);
    }

    public interface IDBMigrationWorkContext : IDBWorkContext
    {
        IRevisionHistoryDBSession RevisionSession { get; set; }
    }
}

using System;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.Base.DB;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.EditorMessages;
using PrineRo.Entities.RevisionHistory.Abstraction;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Carries one unit of work: its session, acting user, revision info and the audit items
    /// gathered along the way.
    /// </summary>
    public class BaseDBWorkContext : IDBWorkContext
    {
        protected BaseDBWorkContext(IDBSession session, AuthorizedMessageContext user)
        {
            DBSession = session;
            // A null user falls back to the controller context, so MessageContext is never null.
            MessageContext = user ?? AuthorizedControllerMessageContexts.Controller;
            RevisionInfo = new RevisionHistoryInfo();
            AuditLogItems = new AuditList();
        }

        public IRevisionHistoryInfo RevisionInfo { get; }

        public AuditList AuditLogItems { get; }

        public IDBSession DBSession { get; }
        
        public AuthorizedMessageContext MessageContext { get; }

        /// <summary>
        /// Items only accumulate in AuditLogItems; this method does not write them to the store.
        /// </summary>
        public void GenerateLogItem(AuditEventType eventType, Guid? assetId, string details = null)
        {
            var auditItem = MessageContext.GenerateLogItem(eventType, assetId, details);
            AuditLogItems.Add(auditItem);
        }

        public void GenerateLogItem(AuditEventType eventType, string details = null)
        {
            GenerateLogItem(eventType, null, details);
        }
    }
    
    public class DBWorkContext : BaseDBWorkContext
    {
        protected DBWorkContext(IDBSession session, AuthorizedMessageContext user) : base(session, user)
        {
        }
        
        /// <summary>
        /// The user is optional; leaving it out attributes the audit items to the controller
        /// context.
        /// </summary>
        public static IDBWorkContext Create(IDBSession session, AuthorizedMessageContext user = null)
        {
            return new DBWorkContext(session, user);
        }
    }
}

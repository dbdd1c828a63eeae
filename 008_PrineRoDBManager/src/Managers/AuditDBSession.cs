using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers
{
    /// <summary>
    /// Session bound to the audit store; all behaviour comes from DBSession.
    /// </summary>
    internal sealed class AuditDBSession : DBSession, IAuditDBSession
    {
        public AuditDBSession(IAuditDBContext context)
            : base(context)
        {
        }
    }
}

using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Entity manager bound to an audit database session.
    /// </summary>
    internal class AuditDBManager<T> : BaseDBEntityManager<T> where T : global::PrineRo.Entities.BaseAsset, new()
    {
        public AuditDBManager(IAuditDBSession session) : base(session)
        {
        }
    }
}

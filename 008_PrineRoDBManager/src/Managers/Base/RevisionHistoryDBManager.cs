using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Entity manager bound to a revision history session.
    /// </summary>
    internal class RevisionHistoryDBManager<T> : BaseDBEntityManager<T> where T : global::PrineRo.Entities.BaseAsset, new()
    {
        public RevisionHistoryDBManager(IRevisionHistoryDBSession session) : base(session)
        {
        }
    }
}

using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Soft-deleting manager bound to a revision history session.
    /// </summary>
    internal class RevisionHistorySoftDeletableDBManager<T> : BaseDBSoftDeletableEntityManager<T>
        where T : SoftDeletableAsset, new()
    {
        public RevisionHistorySoftDeletableDBManager(IRevisionHistoryDBSession session) : base(session)
        {
        }
    }
}

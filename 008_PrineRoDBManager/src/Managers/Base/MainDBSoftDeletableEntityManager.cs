using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Soft-deleting manager bound to a main database session.
    /// </summary>
    internal class MainDBSoftDeletableEntityManager<T> : BaseDBSoftDeletableEntityManager<T>
         where T : SoftDeletableAsset, new()
    {
        public MainDBSoftDeletableEntityManager(IMainDBSession session) : base(session)
        {
        }
    }
}

using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Soft-deleting manager bound to a media database session.
    /// </summary>
    internal class MediaDBSoftDeletableEntityManager<T> : BaseDBSoftDeletableEntityManager<T>
         where T : SoftDeletableAsset, new()
    {
        public MediaDBSoftDeletableEntityManager(IMediaDBSession session) : base(session)
        {
        }
    }
}

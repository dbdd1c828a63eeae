using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Entity manager bound to a media database session.
    /// </summary>
    internal class MediaDBEntityManager<T> : BaseDBEntityManager<T> where T : BaseAsset, new()
    {
        public MediaDBEntityManager(IMediaDBSession session) : base(session)
        {
        }
    }
}

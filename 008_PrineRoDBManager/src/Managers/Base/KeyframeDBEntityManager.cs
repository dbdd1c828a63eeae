using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Entity manager bound to a keyframe database session.
    /// </summary>
    internal class KeyframeDBEntityManager<T> : BaseDBEntityManager<T> where T : BaseAsset, new()
    {
        public KeyframeDBEntityManager(IKeyframeDBSession session) : base(session)
        {
        }
    }
}

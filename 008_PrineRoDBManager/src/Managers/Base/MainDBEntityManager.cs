using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Entity manager bound to a main database session.
    /// </summary>
    internal class MainDBEntityManager<T> : BaseDBEntityManager<T> where T : BaseAsset, new()
    {
        public MainDBEntityManager(IMainDBSession session) : base(session)
        {
        }
    }
}

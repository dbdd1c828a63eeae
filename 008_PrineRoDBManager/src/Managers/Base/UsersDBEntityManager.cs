using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Entity manager bound to a users database session.
    /// </summary>
    internal class UsersDBEntityManager<T> : BaseDBEntityManager<T> where T : BaseAsset, new()
    {
        public UsersDBEntityManager(IUsersDBSession session) : base(session)
        {
        }
    }
}

using PrineRo.Base.DB;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.Base
{
    /// <summary>
    /// Soft-deleting manager bound to a users database session.
    /// </summary>
    internal class UsersDBSoftDeletableEntityManager<T> : BaseDBSoftDeletableEntityManager<T>
         where T : SoftDeletableAsset, new()
    {
        public UsersDBSoftDeletableEntityManager(IUsersDBSession session) : base(session)
        {
        }
    }
}

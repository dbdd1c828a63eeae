using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities.Users;
using System;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Reads activity rows from the users database.
    /// </summary>
    internal class UserActivityEntityManager : UsersDBEntityManager<UserActivityInfo>, IUserActivityEntityManager
    {
        public UserActivityEntityManager(PrineRo.Base.DB.IUsersDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Returns the first matching row or null when the user has none; the id is formatted by
        /// ToRowValue.
        /// </summary>
        public UserActivityInfo GetByUserId(Guid userId)
        {
            return
                Session.Query.Get<UserActivityInfo>(Session.Connection,
                    $"SELECT * FROM {nameof(UserActivityInfo)} WHERE {nameof(UserActivityInfo.UserId)}={userId.ToRowValue()}")
                    .FirstOrDefault();
        }
    }
}

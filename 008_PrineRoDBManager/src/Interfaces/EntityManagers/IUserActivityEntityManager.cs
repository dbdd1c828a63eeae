using System;
using PrineRo.Entities.Users;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for user activity, stored as one record per user.
    /// </summary>
    internal interface IUserActivityEntityManager : IBaseEntityManager<UserActivityInfo>, IBaseDBSessionManager
    {
        UserActivityInfo GetByUserId(Guid userId);
    }
}

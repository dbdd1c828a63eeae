using System;

using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.Licensing;
using PrineRo.Entities.Users;

namespace PrineRo.DB.Manager.UnitsOfWork.Users
{
    public static class UserActivityInfoUnitOfWork
    {
        public static DateTimeOffset? GetDateLastActive(PrineRo.Base.DB.IDBSession session, Guid id)
        {
            var user = DBContainer.GetManager<IUserActivityEntityManager>(session).GetByUserId(id);

            // Null when the user has no activity record.
            return user?.DateLastActive;
        }

        public static void UpdateUserDateLastActive(PrineRo.Base.DB.IDBSession session, User user)
        {
            // The passed user object is changed too, so the caller sees the new time.
            user.DateLastActive = DateTimeOffset.Now;

            var manager = DBContainer.GetManager<IUserActivityEntityManager>(session);
            var requestUser = manager.GetByUserId(user.Id);
            // Creates the activity row the first time a user is seen and updates it afterwards.
            if (requestUser == null)
            {
                manager.Insert(new UserActivityInfo { UserId = user.Id, DateLastActive = user.DateLastActive });
            }
            else
            {
                requestUser.DateLastActive = user.DateLastActive;
                manager.Update(requestUser);
            }
        }
    }
}

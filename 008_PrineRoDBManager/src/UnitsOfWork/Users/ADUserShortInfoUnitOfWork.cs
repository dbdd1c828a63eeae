using System;
using System.Collections.Generic;
using System.Linq;

using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.Users;

namespace PrineRo.DB.Manager.UnitsOfWork.Users
{
    public static class ADUserShortInfoUnitOfWork
    {
        /// <summary>
        /// Overwrites any stored info for the same user rather than failing on a duplicate.
        /// </summary>
        public static void InsertOrReplace(PrineRo.Base.DB.IDBSession session, ADUserShortInfo userShortInfo)
        {
            DBContainer.GetManager<IBaseEntityManager<ADUserShortInfo>>(session).InsertOrReplace(userShortInfo);
        }

        /// <summary>
        /// Returns only the ids that are found, so the array may be shorter than the list passed
        /// in.
        /// </summary>
        public static ADUserShortInfo[] TryGetADUsersShortInfo(PrineRo.Base.DB.IDBSession session, List<Guid> ids)
        {
            return DBContainer.GetManager<IBaseEntityManager<ADUserShortInfo>>(session).Get(ids).ToArray();
        }
    }
}

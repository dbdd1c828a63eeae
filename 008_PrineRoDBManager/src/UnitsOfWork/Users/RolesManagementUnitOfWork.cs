using System;
using System.Collections.Generic;
using System.Linq;

using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Users.ActiveDirectory.Roles;

namespace PrineRo.DB.Manager.UnitsOfWork.Users
{
    public static class RolesManagementUnitOfWork
    {
        #region Main

        /// <summary>
        /// Keyed by role Id; ToDictionary throws if the store returns two rows with the same Id.
        /// </summary>
        public static Dictionary<Guid, T> GetStoredRoles<T>(PrineRo.Base.DB.IDBSession session)
            where T : BaseActiveDirectoryRoleOwner, new()
        {
            return DBContainer.GetManager<IBaseEntityManager<T>>(session)
                .Get()
                .ToDictionary(e => e.Id, e => e);
        }

        public static T GetStoredRole<T>(PrineRo.Base.DB.IDBSession session, Guid id)
            where T : BaseActiveDirectoryRoleOwner, new()
        {
            return DBContainer.GetManager<IBaseEntityManager<T>>(session).Get(id);
        }

        public static void SaveStoredRoles<T>(PrineRo.Base.DB.IDBSession session, List<T> roles, DapperDateTimeOffset updateDate)
            where T : BaseActiveDirectoryRoleOwner, new()
        {
            roles.ForEach(e => SaveStoredRole(session, e, updateDate));
        }

        /// <summary>
        /// DateCreation is overwritten on every save, including updates, so after an update it
        /// equals the modify date rather than the original creation time.
        /// </summary>
        public static void SaveStoredRole<T>(PrineRo.Base.DB.IDBSession session, T role, DapperDateTimeOffset updateDate)
            where T : BaseActiveDirectoryRoleOwner, new()
        {
            role.DateModify = updateDate;
            role.DateCreation = updateDate;

            var manager = DBContainer.GetManager<IBaseEntityManager<T>>(session);
            // A lookup decides between insert and update, so saving the same Id twice updates the
            // existing row.
            var storedRole = manager.Get(role.Id);
            if (storedRole == null)
            {
                manager.Insert(role);
            }
            else
            {
                manager.Update(role);
            }
        }

        public static void DeleteStoredRole<T>(PrineRo.Base.DB.IDBSession session, Guid id)
            where T : BaseActiveDirectoryRoleOwner, new()
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<T>>(session);
            // Deletes by Id alone using a new instance that carries only the Id.
            var role = new T { Id = id };
            manager.Delete(role);
        }

        public static List<T> DeleteStoredRoles<T>(PrineRo.Base.DB.IDBSession session, List<Guid> ids)
            where T : BaseActiveDirectoryRoleOwner, new()
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<T>>(session);
            // Only ids that exist are loaded, so the returned list holds just the roles that were
            // actually deleted.
            var roles = manager.Get(ids).ToList();
            manager.Delete(roles);

            return roles;
        }

        public static void UpdateStoredRole<T>(PrineRo.Base.DB.IDBSession session, T role)
            where T : BaseActiveDirectoryRoleOwner, new()
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<T>>(session);
            // Unlike SaveStoredRole, this keeps DateCreation and sets only the modify time.
            role.DateModify = DapperDateTimeOffset.Now;
            manager.Update(role);
        }

        #endregion
    }
}

using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Helpers;
using Calvanix.Models.Models.Activation;
using PrineRo.AutomationStudio.Common.ActiveDirectory;
using PrineRo.AutomationStudio.Common.BusinessEntities.ActiveDirectory;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Extentions;
using PrineRo.Entities.Licensing;
using PrineRo.Entities.Users.ActiveDirectory;
using PrineRo.Entities.Users.ActiveDirectory.Roles;
using PrineRo.Entities.Users.Roles;

namespace PrineRo.DB.Manager.UnitsOfWork.Users
{
    /// <summary>
    /// Static helpers that join directory-service lookups with stored user and group role rows.
    /// Every lookup that reaches the directory first checks IsOnDomain, and off-domain calls return
    /// empty results, except SaveGroupAndUserRoles, which throws.
    /// </summary>
    public static class UserManagementConfigurationUnitOfWork
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

         /// <summary>
         /// Role given to users and groups that have no stored row, and to every newly saved user
         /// or group.
         /// </summary>
         public static readonly UserRole DefaultUserRole = UserRole.Viewer;

        /// <summary>
        /// Returns null both when the machine is off-domain and when the lookup throws. Callers
        /// cannot tell these cases apart from a user that was not found.
        /// </summary>
        public static ActiveDirectoryUserShortInfo TryGetActiveDirectoryUser(Guid id)
        {
            try
            {
                if (!ActiveDirectoryHelper.IsOnDomain)
                {
                    return null;
                }

                return ActiveDirectoryHelper.GetUser(id);
            }
            catch (Exception e)
            {
                logger.Error(e, "Could not read user from Active Directory");
                return null;
            }
        }

        public static ActiveDirectoryUserShortInfo[] TryGetActiveDirectoryUsers(IEnumerable<Guid> ids)
        {
            try
            {
                if (!ActiveDirectoryHelper.IsOnDomain)
                {
                    return new ActiveDirectoryUserShortInfo[0];
                }

                return ActiveDirectoryHelper.GetUsers(ids);
            }
            catch (Exception e)
            {
                logger.Error(e, "Could not read user from Active Directory");
                return new ActiveDirectoryUserShortInfo[0];
            }
        }

        /// <summary>
        /// Users come back in directory order. Each user is matched to its stored row by id, and a
        /// user with no stored row gets DefaultUserRole and keeps its DateOfCreation unset.
        /// </summary>
        public static ActiveDirectoryUserShortInfo[] GetStoredADUsersSafe(IDBSession session)
        {
            try
            {
                if (!ActiveDirectoryHelper.IsOnDomain)
                {
                    return new ActiveDirectoryUserShortInfo[0];
                }

                var storedUsers = RolesManagementUnitOfWork
                    .GetStoredRoles<ActiveDirectoryUserRole>(session);
                var usersFromAD = ActiveDirectoryHelper.GetUsers(storedUsers.Select(e => e.Value.Id));
                
                foreach (var model in usersFromAD)
                {
                    if (storedUsers.TryGetValue(model.Id, out var user))
                    {
                        model.Role = user.Role;
                        // Assumes every stored row has a creation date. If one is missing, .Value
                        // throws and the catch turns the whole call into an empty array.
                        model.DateOfCreation = user.DateCreation.Value;
                    }
                    else
                    {
                        model.Role = DefaultUserRole;
                    }
                }
                return usersFromAD;
            }
            catch (Exception e)
            {
                logger.Error(e, "Could not read users from Active Directory");
                return new ActiveDirectoryUserShortInfo[0];
            }
        }

        /// <summary>
        /// The deleted list holds requested ids the directory no longer returns. For example, 5 ids
        /// with only 4 users found gives 1 deleted id.
        /// </summary>
        public static
            (List<UserWithGroupsPrinciplesModel> usersList, Dictionary<Guid, ActiveDirectoryGroupRole>
                storedRoles, List<Guid> deleted)
            GetUsersWithGroupsAndDeletedUsers(Guid[] userIds, IDBSession session)
        {
            var deletedUsers = new List<Guid>();
            if (!ActiveDirectoryHelper.IsOnDomain)
            {
                return (new List<UserWithGroupsPrinciplesModel>(), new Dictionary<Guid, ActiveDirectoryGroupRole>(),
                    deletedUsers);
            }
            List<UserWithGroupsPrinciplesModel> users = null;
            Dictionary<Guid, ActiveDirectoryGroupRole> storedGroups = null;
            users = ActiveDirectoryHelper.GetUsersWithGroups(userIds);
            // The ids are only compared when the counts differ. If userIds contains duplicates,
            // the counts can differ even when no user was removed, and a removed user can then go
            // unreported.
            if (userIds.Length != users.Count)
            {
                deletedUsers = userIds.Except(users.Select(e => e.User.Id)).ToList();
            }

            storedGroups = RolesManagementUnitOfWork
                .GetStoredRoles<ActiveDirectoryGroupRole>(session);
            
            // Each user's groups are cut down to those with a stored role, so later role
            // resolution only sees groups that hold a role.
            users.ForEach(e => e.GroupIds = e.GroupIds.Where(id => storedGroups.ContainsKey(id)).ToArray());
            return (users, storedGroups, deletedUsers);
        }

        public static Guid[] DeleteADUsers(List<Guid> ids, IDBWorkContext context)
        {
            var deleted = RolesManagementUnitOfWork.DeleteStoredRoles<ActiveDirectoryUserRole>(context.DBSession, ids);
            foreach(var deletedRole in deleted)
            {
                context.GenerateLogItem(AuditEventType.DeleteAdUser,
                    deletedRole.Id,
                    deletedRole.Role.GetDescription());
            }

            return deleted.Select(e => e.Id).ToArray();
        }

        /// <summary>
        /// Returns the user's effective role as the highest-priority role among its own stored row
        /// and its stored groups. Returns all nulls if the directory does not know the id, and
        /// throws UserNotExist if the user has neither its own row nor a stored group.
        /// </summary>
        public static (User user, ActiveDirectoryUserRole userRole, List<ActiveDirectoryGroupRole> groupRoles) GetADUser(IDBSession session, Guid id)
        {
            var userModel = ActiveDirectoryHelper.GetUserWithGroups(id);
            if(userModel == null)
            {
                return (null, null, null);
            }
            User user = null;
            ActiveDirectoryUserRole storedRole = RolesManagementUnitOfWork
                .GetStoredRole<ActiveDirectoryUserRole>(session, id);
            // A row marked deleted counts as no row, so the role then comes only from the user's
            // groups.
            if (storedRole?.IsDeleted == true)
            {
                storedRole = null;
            }
            else if(storedRole != null)
            {
                user = userModel.User.ToEntity(storedRole.Role);
            }
            var groupRoles = RolesManagementUnitOfWork
                .GetStoredRoles<ActiveDirectoryGroupRole>(session).TryFindValues(userModel.GroupIds);

            if(!groupRoles.Any() && storedRole == null)
            {
                throw new ControllerDbException(ControllerErrorCode.UserNotExist);
            }
            if (user == null)
            {
                // Here the user has no usable row of its own, so groupRoles is non-empty and the
                // role comes from the groups alone.
                user = userModel.User.ToEntity(groupRoles.Select(e => e.Role).ToArray().GetMaxPriorityRole());
            }
            else
            {
                var roles = groupRoles.Select(e => e.Role).ToList();
                roles.Add(user.Role);
                user.Role = roles.GetMaxPriorityRole();
            }
            // The row is read again here, so the creation date comes from the stored row even when
            // that row is marked deleted.
            user.DateCreation = RolesManagementUnitOfWork.GetStoredRole<ActiveDirectoryUserRole>(session, user.Id)?.DateCreation;
            return (user, storedRole, groupRoles);
        }

        public static void DeleteGroup(LeapGroupInfo item, IDBWorkContext context)
        {
            RolesManagementUnitOfWork.DeleteStoredRole<ActiveDirectoryGroupRole>(context.DBSession, item.Id);
            context.GenerateLogItem(AuditEventType.DeleteAdGroup,
                item.Id, item.Role.GetDescription());
        }

        /// <summary>
        /// Saves only the groups and users that have no stored row yet, both with DefaultUserRole.
        /// The returned list still includes the ones already stored.
        /// </summary>
        public static Calvanix.Models.Models.Activation.BaseLeapRoleOwnerInfo[] SaveGroupAndUserRoles(
            IDBSession session, string[] sidStrings)
        {
            if (!ActiveDirectoryHelper.IsOnDomain)
            {
                throw new ControllerDbException(ControllerErrorCode.NotOnDomain);
            }
         
            var model = ActiveDirectoryHelper.GetGroupAndUsers(sidStrings);
            // One timestamp is used for both saves and for every Created value returned, so
            // everything from one call shares the same time.
            var time = DapperDateTimeOffset.Now;
            if (model.Groups.Any())
            {
                // Setting the default role before building the rows is what gives new groups
                // DefaultUserRole, and it is also the role shown in the returned list.
                model.Groups.ForEach(e => e.Role = DefaultUserRole);
                var storedGroups = RolesManagementUnitOfWork
                    .GetStoredRoles<ActiveDirectoryGroupRole>(session);
                RolesManagementUnitOfWork.SaveStoredRoles<ActiveDirectoryGroupRole>(session,
                    model.Groups.Where(e => !storedGroups.ContainsKey(e.Id)).Select(e =>
                        new ActiveDirectoryGroupRole(e)).ToList(), time);
            }

            if (model.UserModels.Any())
            {
                model.UserModels.ForEach(e => e.User.Role = DefaultUserRole);
                var storedUsers = RolesManagementUnitOfWork
                    .GetStoredRoles<ActiveDirectoryUserRole>(session);
                RolesManagementUnitOfWork.SaveStoredRoles<ActiveDirectoryUserRole>(session,
                    model.UserModels.Where(e => !storedUsers.ContainsKey(e.User.Id)).Select(e =>
                        new ActiveDirectoryUserRole(e.User)).ToList(), time);
            }

            // Union removes duplicates by the owner type's equality, so how duplicates are
            // detected depends on BaseLeapRoleOwnerInfo.
            var result = model.Groups
                .Select(e => Calvanix.Models.Models.Activation.LeapGroupInfo.New(e, null)).Union<BaseLeapRoleOwnerInfo>(
                    model.UserModels.Select(e =>
                        LeapUserInfo.New(e.User, UserActivityInfoUnitOfWork.GetDateLastActive(session, e.User.Id))))
                .ToArray();
            result.ForEach(e =>
            {
                e.Created = time;
            });
            return result;
        }
    }
}

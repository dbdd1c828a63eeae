using PrineRo.Common.Helpers;
using System.Collections.Generic;
using System.Linq;

using PrineRo.AutomationStudio.Common.ActiveDirectory;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.Audit.Enums;

using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Helpers;
using Calvanix.Models.Models.Activation;

namespace PrineRo.DB.Manager.UnitsOfWork.Users
{
    public static class GroupUnitOfWork
    {
        #region Read

        /// <summary>
        /// Returns an empty list when the machine is not on a domain, without querying the
        /// directory.
        /// </summary>
        public static List<LeapGroupInfo> GetGroups()
        {
            return DBSessionHelper.Users.Execute(session =>
            {
                if (!ActiveDirectoryHelper.IsOnDomain)
                {
                    return new List<LeapGroupInfo>();
                }

                var storedGroups = RolesManagementUnitOfWork.GetStoredRoles<Entities.Users.ActiveDirectory.Roles.ActiveDirectoryGroupRole>(session);
                var groups = ActiveDirectoryHelper.GetGroups(storedGroups.Select(e => e.Value.Id));

                // Groups with no stored role get the configured default role, so every returned
                // group carries a role.
                groups.ForEach(e => e.Role = storedGroups.TryGetValue(e.Id, out var g) ? g.Role : UserManagementConfigurationUnitOfWork.DefaultUserRole);

                // DateCreation is null for groups that have no stored role row.
                return groups
                .Select(e => LeapGroupInfo.New(e, storedGroups.TryGetValue(e.Id)?.DateCreation))
                .ToList();
            });
        }

        #endregion

        #region Change

        public static void Update(LeapGroupInfo toSave, PrineRo.Base.DB.IDBWorkContext context)
        {
            // SaveStoredRole sets both the creation and modify dates to this timestamp.
            RolesManagementUnitOfWork.SaveStoredRole(context.DBSession, toSave.ToEntity(), Entities.BusinessEntities.DapperDateTimeOffset.Now);

            // The audit entry records the acting user and the new role description, not the group
            // id.
            context.GenerateLogItem(AuditEventType.Act_UpdateGroupRole, context.MessageContext.UserId,
                toSave.Role.GetDescription());
        }

        #endregion

        private static readonly ILog Logger = AppLogger.GetForCurrentClass();
    }
}

using System.Collections.Generic;
using PrineRo.Entities.Users.ActiveDirectory;

namespace PrineRo.AutomationStudio.Common.BusinessEntities.ActiveDirectory
{
    /// <summary>
    /// The groups and users found for a set of security identifiers.
    /// </summary>
    public class GroupAndUsersModel
    {
        public List<ActiveDirectoryGroupShortInfo> Groups { get; } = new List<ActiveDirectoryGroupShortInfo>();

        public List<UserWithGroupsPrinciplesModel> UserModels { get; } = new List<UserWithGroupsPrinciplesModel>();
    }
}

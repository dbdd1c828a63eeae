using System;
using PrineRo.Entities.Users.ActiveDirectory;

namespace PrineRo.AutomationStudio.Common.BusinessEntities.ActiveDirectory
{
    /// <summary>
    /// A directory user with the ids of the groups it belongs to.
    /// </summary>
    public class UserWithGroupsPrinciplesModel
    {
        public ActiveDirectoryUserShortInfo User { get; set; }

        public Guid[] GroupIds { get; set; }
    }
}

using System;
using PrineRo.Entities.Users.ActiveDirectory;
using PrineRo.Entities.Users.ActiveDirectory.Roles;

namespace Calvanix.Models.Models.Activation
{
    /// <summary>
    /// An Active Directory group with the role its members get.
    /// </summary>
    public class LeapGroupInfo : BaseLeapRoleOwnerInfo
    {
        /// <summary>
        /// Created comes from the caller, not the directory group; null leaves it unset.
        /// </summary>
        public static LeapGroupInfo New(ActiveDirectoryGroupShortInfo group, DateTimeOffset? created)
        {
            return new LeapGroupInfo
            {
                Id = group.Id,
                Title = group.Name,
                Description = group.Description,
                Role = group.Role,
                Created = created
            };
        }

        /// <summary>
        /// Only Id and Role reach the entity; title, description and Created are dropped.
        /// </summary>
        public ActiveDirectoryGroupRole ToEntity()
        {
            return new ActiveDirectoryGroupRole { Id = Id, Role = Role };
        }
    }
}

using System;
using PrineRo.Entities.Licensing;

namespace PrineRo.Entities.Users.ActiveDirectory.Roles
{
    /// <summary>
    /// The role stored for a domain user or group; the Id is the domain object's Id.
    /// </summary>
    public abstract class BaseActiveDirectoryRoleOwner : SoftDeletableAsset
    {
        public UserRole Role { get; set; }

        public DateTimeOffset? DateLastActive { get; set; }
    }
}

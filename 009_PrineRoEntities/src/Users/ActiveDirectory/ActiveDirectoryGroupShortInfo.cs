using System;
using PrineRo.Entities.Licensing;

namespace PrineRo.Entities.Users.ActiveDirectory
{
    /// <summary>
    /// A domain group as read from Active Directory, with the role its members get.
    /// </summary>
    public class ActiveDirectoryGroupShortInfo
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public UserRole Role { get; set; }
    }
}

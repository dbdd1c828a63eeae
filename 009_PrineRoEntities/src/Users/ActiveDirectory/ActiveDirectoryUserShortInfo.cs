using System;
using PrineRo.Entities.Licensing;

namespace PrineRo.Entities.Users.ActiveDirectory
{
    /// <summary>
    /// A domain user as read from Active Directory, with the role the controller gives it.
    /// </summary>
    public class ActiveDirectoryUserShortInfo
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public UserRole Role { get; set; }

        public DateTimeOffset? DateOfCreation { get; set; }

        public User ToEntity(UserRole role)
        {
            return new User { Id = Id, Title = Name, Description = FullName, Role = role };
        }
    }
}

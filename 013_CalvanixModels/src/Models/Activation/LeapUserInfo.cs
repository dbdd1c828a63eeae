using System;
using Calvanix.Common.Helpers;
using PrineRo.Entities.Licensing;
using PrineRo.Entities.Users.ActiveDirectory;

namespace Calvanix.Models.Models.Activation
{
    /// <summary>
    /// A user as exchanged with clients; Pass travels encrypted and is stored only as Crypto.Set of
    /// the plain text.
    /// </summary>
    public class LeapUserInfo : BaseLeapRoleOwnerInfo
    {
        public string Pass { get; set; }

        public UserType UserType { get; set; }

        public DateTimeOffset? DateLastActive { get; set; }

        public static LeapUserInfo New(User user)
        {
            return new LeapUserInfo
            {
                Id = user.Id,
                Title = user.Title,
                Description = user.Description,
                Role = user.Role,
                Created = user.DateCreation,
                UserType = UserType.Local
            };
        }

        public static LeapUserInfo New(ActiveDirectoryUserShortInfo user, DateTimeOffset? dateLastActive)
        {
            return new LeapUserInfo
            {
                Id = user.Id,
                Title = user.Name,
                Description = user.FullName,
                Role = user.Role,
                Created = user.DateOfCreation,
                DateLastActive = dateLastActive,
                UserType = UserType.Domain
            };
        }

        public LeapUserInfo DecryptPassword()
        {
            var copy = (LeapUserInfo)MemberwiseClone();
            copy.Pass = string.IsNullOrWhiteSpace(Pass) ? Pass : Crypto.Decrypt(Pass);
            return copy;
        }

        /// <summary>
        /// Expects a decrypted Pass; an empty one stays empty so callers can keep the stored one.
        /// </summary>
        public User ToUser()
        {
            return new User
            {
                Id = Id,
                Title = Title,
                Description = Description,
                Role = Role,
                Pass = string.IsNullOrWhiteSpace(Pass) ? Pass : Crypto.Set(Pass)
            };
        }
    }
}

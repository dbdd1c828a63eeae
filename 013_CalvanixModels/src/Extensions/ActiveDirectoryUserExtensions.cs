using PrineRo.Entities.Users.ActiveDirectory;

namespace Calvanix.Models.Extensions
{
    public static class ActiveDirectoryUserExtensions
    {
        /// <summary>
        /// The display name of the user, or the account name when the directory holds none.
        /// </summary>
        public static string GetFullName(this ActiveDirectoryUserShortInfo user)
        {
            return string.IsNullOrWhiteSpace(user.FullName) ? user.Name : user.FullName;
        }
    }
}

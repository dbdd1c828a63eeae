using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities.Licensing;

namespace PrineRo.Entities.Users.Roles
{
    public static class UserRoleExtensions
    {
        /// <summary>
        /// The highest of the roles; with none, the lowest role.
        /// </summary>
        public static UserRole GetMaxPriorityRole(this IEnumerable<UserRole> roles)
        {
            return roles.DefaultIfEmpty(UserRole.PlayerUser).Max();
        }
    }
}

namespace PrineRo.Entities.Users.ActiveDirectory.Roles
{
    public class ActiveDirectoryUserRole : BaseActiveDirectoryRoleOwner
    {
        public ActiveDirectoryUserRole()
        {
        }

        public ActiveDirectoryUserRole(ActiveDirectoryUserShortInfo user)
        {
            Id = user.Id;
            Role = user.Role;
        }
    }
}

namespace PrineRo.Entities.Users.ActiveDirectory.Roles
{
    public class ActiveDirectoryGroupRole : BaseActiveDirectoryRoleOwner
    {
        public ActiveDirectoryGroupRole()
        {
        }

        public ActiveDirectoryGroupRole(ActiveDirectoryGroupShortInfo group)
        {
            Id = group.Id;
            Role = group.Role;
        }
    }
}

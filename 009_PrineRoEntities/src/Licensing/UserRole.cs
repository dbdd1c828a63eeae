using System.ComponentModel;

namespace PrineRo.Entities.Licensing
{
    /// <summary>
    /// Ordered by priority: a user with several roles gets the highest.
    /// </summary>
    public enum UserRole
    {
        [Description("Player user")] PlayerUser,
        [Description("Viewer")] Viewer,
        [Description("Administrator")] Administrator
    }
}

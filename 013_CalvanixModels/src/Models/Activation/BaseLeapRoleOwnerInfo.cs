using System;
using PrineRo.Entities.Licensing;

namespace Calvanix.Models.Models.Activation
{
    /// <summary>
    /// A user or group as shown in user management, with the role it holds.
    /// </summary>
    public abstract class BaseLeapRoleOwnerInfo
    {
        public Guid Id { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public UserRole Role { get; set; }

        public DateTimeOffset? Created { get; set; }
    }
}

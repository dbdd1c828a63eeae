using System;

namespace PrineRo.Entities.Licensing
{
    /// <summary>
    /// A controller user; DateLastActive is read from UserActivityInfo and not stored with the user.
    /// </summary>
    public class User : SoftDeletableAsset, IAssetEntity
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public string Pass { get; set; }

        public Guid PassHash { get; set; }

        public Guid? SessionId { get; set; }

        public UserRole Role { get; set; }

        public bool IsDefault { get; set; }

        public DateTimeOffset? DateLastActive { get; set; }

        /// <summary>
        /// User names are unique regardless of case.
        /// </summary>
        public bool EqualsByName(User other)
        {
            return other != null && string.Equals(Title, other.Title, StringComparison.OrdinalIgnoreCase);
        }

        public bool EqualsByPass(User other)
        {
            return other != null && string.Equals(Pass, other.Pass, StringComparison.Ordinal);
        }
    }
}

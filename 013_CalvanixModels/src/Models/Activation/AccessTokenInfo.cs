using System;

namespace Calvanix.Models.Models.Activation
{
    public class AccessTokenInfo
    {
        public Guid Id { get; set; }

        public string Comment { get; set; }

        public string Key { get; set; }

        public Guid? OwnerId { get; set; }

        /// <summary>
        /// Nullable, so a token may have no creation time.
        /// </summary>
        public DateTimeOffset? Created { get; set; }

        public string CreatedBy { get; set; }
    }
}

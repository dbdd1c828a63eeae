using System;

namespace PrineRo.Entities.Users
{
    public class UserActivityInfo : BaseAsset
    {
        public Guid UserId { get; set; }

        public DateTimeOffset? DateLastActive { get; set; }
    }
}

using System;

namespace PrineRo.Entities.Licensing
{
    /// <summary>
    /// An API access key owned by a user.
    /// </summary>
    public class AccessToken : LeapToken
    {
        public string Title { get; set; }

        public Guid? OwnerId { get; set; }
    }
}

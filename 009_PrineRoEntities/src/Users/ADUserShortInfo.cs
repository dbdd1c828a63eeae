using PrineRo.Entities.Licensing;

namespace PrineRo.Entities.Users
{
    /// <summary>
    /// The last known name of a domain user, kept for display when the domain cannot be reached.
    /// </summary>
    public class ADUserShortInfo : BaseAsset
    {
        public string Name { get; set; }

        public string FullName { get; set; }

        public static ADUserShortInfo Create(User user)
        {
            return new ADUserShortInfo { Id = user.Id, Name = user.Title, FullName = user.Description };
        }
    }
}

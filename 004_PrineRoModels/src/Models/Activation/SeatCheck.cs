using PrineRo.Common.Global;

namespace PrineRo.Models.Models.Activation
{
    public sealed class SeatCheck
    {
        public SeatCheck(
        string subscriptionType,
        string userEmail,
        string companyName,
        Date? expirationDate)
        {
            SubscriptionType = subscriptionType;
            UserEmail = userEmail;
            CompanyName = companyName;
            ExpirationDate = expirationDate;
        }

        /// <summary>
        /// Shared single instance, created once per application domain and never rebuilt.
        /// </summary>
        public static readonly SeatCheck Debug = new SeatCheck(
            "Debug",
            "developer@vendor.example",
            "SAMPLECORP",
            new Date(5000, 12, 31));

        /// <summary>
        /// All seat details are read-only and set only in the constructor.
        /// </summary>
        public string SubscriptionType { get; }

        public string CompanyName { get; }

        public string UserEmail { get; }

        public Date? ExpirationDate { get; }
    }
}

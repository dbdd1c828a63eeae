using PrineRo.Entities.Audit.Enums;

namespace PrineRo.Entities.Licensing
{
    public class LicenseToken : LeapToken
    {
        public LicenseType LicenseType { get; set; }

        public LicenseKeyType LicenseKeyType { get; set; }

        public bool IsDeactivated { get; set; }
    }
}

using System.Collections.Generic;
using Calvanix.Models.Models.Activation;

namespace PrineRo.DB.Manager.Models
{
    /// <summary>
    /// Carries a licence change to listeners: the tokens removed and the one added.
    /// </summary>
    public class LicenseNotificationModel
    {
        public LicenseNotificationModel(List<LicenseTokenInfo> deleted, LicenseTokenInfo added)
        {
            Deleted = deleted;
            AddedLicense = added;
        }

        public List<LicenseTokenInfo> Deleted { get; set; }

        public LicenseTokenInfo AddedLicense { get; set; }
    }
}

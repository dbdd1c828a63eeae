using System;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Licensing;

namespace Calvanix.Models.Models.Activation
{
    /// <summary>
    /// A licence token as read from its decrypted key: the seats it grants and its expiry.
    /// </summary>
    public class LicenseTokenInfo
    {
        public LicenseTokenInfo(Guid id, string encryptedId, int licenseId, int agents, DateTimeOffset? created, DateTime expires,
            int expireDays, bool needNotify, bool isDeactivated, bool isRemoved, LicenseType licenseType, LicenseKeyType licenseKeyType)
        {
            Id = id;
            EncryptedId = encryptedId;
            LicenseId = licenseId;
            Agents = agents;
            Created = created;
            Expires = expires;
            ExpireDays = expireDays;
            NeedNotify = needNotify;
            IsDeactivated = isDeactivated;
            IsRemoved = isRemoved;
            LicenseType = licenseType;
            LicenseKeyType = licenseKeyType;
        }

        public Guid Id { get; }

        public string EncryptedId { get; }

        public int LicenseId { get; }

        public int Agents { get; }

        public DateTimeOffset? Created { get; }

        public DateTime Expires { get; }

        public int ExpireDays { get; }

        public bool NeedNotify { get; }

        public bool IsDeactivated { get; set; }

        public bool IsRemoved { get; set; }

        public LicenseType LicenseType { get; }

        public LicenseKeyType LicenseKeyType { get; }

        /// <summary>
        /// A token counts only while it is neither removed nor deactivated and has days left.
        /// </summary>
        public bool IsAlive()
        {
            return !IsRemoved && !IsDeactivated && ExpireDays > 0;
        }
    }
}

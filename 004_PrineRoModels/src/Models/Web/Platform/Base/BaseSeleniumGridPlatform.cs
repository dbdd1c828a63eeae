using System;
using PrineRo.Models.Models.Web.Constants;
using PrineRo.Models.Models.Web.Platform.Simulators;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Web.Platform.Base
{
    public abstract class BaseSeleniumGridPlatform
    {
        protected BaseSeleniumGridPlatform()
        {
        }

        protected BaseSeleniumGridPlatform(SeleniumGridPlatformType platformType, SeleniumGridVersion version)
        {
            this.PlatformType = platformType;
            this.Version = version;
        }

        public SeleniumGridPlatformType PlatformType { get; set; }

        /// <summary>
        /// Neither constructor sets Name, so it stays null until assigned.
        /// </summary>
        public string Name { get; set; }

        public SeleniumGridVersion Version { get; set; }

        /// <summary>
        /// Worked example: Name "Chrome" with Version.Description "65" gives "Chrome 65". A null
        /// Version or blank description gives just "Chrome". Excluded from JSON because it is
        /// derived.
        /// </summary>
        [JsonIgnore]
        public virtual string Description => this.Name +
                                             (string.IsNullOrWhiteSpace(this.Version?.Description)
                                                 ? ""
                                                 : " " + this.Version.Description);

        [JsonIgnore]
        public abstract bool IsMobile { get; }


        /// <summary>
        /// The other platform must not be null. Name is compared ordinally and case-sensitively,
        /// and the concrete type is not compared.
        /// </summary>
        protected bool Equals(BaseSeleniumGridPlatform other)
        {
            return PlatformType == other.PlatformType && string.Equals(Name, other.Name) && Equals(Version, other.Version);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as BaseSeleniumGridPlatform;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Hashes the same three fields Equals compares. unchecked lets the multiply by 397 wrap
        /// instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (int) PlatformType;
                hashCode = (hashCode * 397) ^ (Name?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Version?.GetHashCode() ?? 0);
                return hashCode;
            }
        }
    }
}

using System.Collections.Generic;
using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Models.Models.Web.Constants;
using PrineRo.Models.Models.Web.Platform.Base;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Web.Platform
{
    public class MobileSeleniumGridPlatform : BaseSeleniumGridPlatform
    {
        /// <summary>
        /// Simulators remains null when this constructor is used.
        /// </summary>
        private MobileSeleniumGridPlatform()
        {
        }

        public MobileSeleniumGridPlatform(SeleniumGridPlatformType platformType, SeleniumGridVersion version,
            IReadOnlyCollection<IMobileEmulatedDevice> simulators) : base(platformType, version)
        {
            // Name is not set here, unlike the overload that takes a name.
            Simulators = simulators;
        }

        public MobileSeleniumGridPlatform(SeleniumGridPlatformType platformType, string name, SeleniumGridVersion version,
            IReadOnlyCollection<IMobileEmulatedDevice> simulators) : base(platformType, version)
        {
            Simulators = simulators;
            Name = name;
        }

        [JsonIgnore]
        public override bool IsMobile => true;

        /// <summary>
        /// Not serialized. The simulator list has to be supplied in code, not read from JSON.
        /// </summary>
        [JsonIgnore]
        public IReadOnlyCollection<IMobileEmulatedDevice> Simulators { get; }
    }
}

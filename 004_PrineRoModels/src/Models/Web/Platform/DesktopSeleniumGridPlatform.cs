using System.Collections.Generic;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Global.Web;
using PrineRo.Common.Helpers;
using PrineRo.Models.Models.Web.Constants;
using PrineRo.Models.Models.Web.Platform.Base;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Web.Platform
{
    public class DesktopSeleniumGridPlatform : BaseSeleniumGridPlatform
    {
        /// <summary>
        /// Browsers and Resolutions remain null when this constructor is used.
        /// </summary>
        private DesktopSeleniumGridPlatform()
        {
        }

        public DesktopSeleniumGridPlatform(SeleniumGridPlatformType platformType,
            SeleniumGridVersion version, IReadOnlyCollection<Resolution> resolutions,
            IReadOnlyDictionary<BrowserType, IReadOnlyCollection<string>> browsers) : base(platformType, version)
        {
            Browsers = browsers;
            Resolutions = resolutions;
            // Name is derived from the platform type's description rather than passed in.
            Name = PlatformType.GetDescription();
        }

        public DesktopSeleniumGridPlatform(SeleniumGridPlatformType platformType, string name,
            SeleniumGridVersion version, IReadOnlyCollection<Resolution> resolutions,
            IReadOnlyDictionary<BrowserType, IReadOnlyCollection<string>> browsers) : base(platformType, version)
        {
            Browsers = browsers;
            Resolutions = resolutions;
            // This overload takes the display name explicitly instead of deriving it.
            Name = name;
        }


        [JsonIgnore]
        public override bool IsMobile => false;

        /// <summary>
        /// Not serialized. Browser lists and resolutions therefore have to be supplied in code, not
        /// read from JSON.
        /// </summary>
        [JsonIgnore]
        public IReadOnlyDictionary<BrowserType, IReadOnlyCollection<string>> Browsers { get; }

        [JsonIgnore]
        public IReadOnlyCollection<Resolution> Resolutions { get; }
    }
}

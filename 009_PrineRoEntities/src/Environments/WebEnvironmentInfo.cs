using PrineRo.Common.Constants;
using PrineRo.Common.Global.Web;

namespace PrineRo.Entities.Environments
{
    /// <summary>
    /// The browser and platform fields every Selenium-based environment table holds.
    /// </summary>
    public abstract class WebEnvironmentInfo : EnvironmentInfo
    {
        public string UserName { get; set; }

        public string AccessKey { get; set; }

        public string HostName { get; set; }

        public int Port { get; set; }

        public int OSType { get; set; }

        public string OS { get; set; }

        public string OSVersion { get; set; }

        public string UserProfile { get; set; }

        public BrowserType Browser { get; set; }

        public string BrowserVersion { get; set; }

        public int DisplayWidth { get; set; }

        public int DisplayHeight { get; set; }

        public string MobileDevice { get; set; }

        public MobileDeviceOrientation MobileDeviceOrientation { get; set; }

        /// <summary>
        /// A double, since device pixel ratios can be fractional, e.g. 2.5.
        /// </summary>
        public double PixelRatio { get; set; }

        public string UserAgent { get; set; }
    }
}

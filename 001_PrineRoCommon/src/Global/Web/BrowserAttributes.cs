using System.Diagnostics;
using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.Global.Preferences;

namespace PrineRo.Common.Global.Web
{
    /// <summary> 
    /// Encapsulate the web browser attributes. 
    /// </summary>
    public sealed class BrowserAttributes
    {
        /// <summary>
        /// Shared placeholder whose Type is NotDefined and whose other members hold defaults.
        /// </summary>
        public static readonly BrowserAttributes Empty = new BrowserAttributes();

        public BrowserType Type { get; }

        public bool IsHideWindowConsole { get; }

        public bool IsPrivateMode { get; }

        public ProcessWindowStyle BrowserWindowStyle { get; }

        public int Display { get; }

        public bool BrowserWindowBringToFrontEnabled { get; }

        public bool BrowserCloseValidationEnabled { get; }

        public bool IgnoreIESecurity { get; }

        public WebProxy WebProxy { get; }

        public string UserProfile { get; }

        /// <summary>
        /// EmulatedDevice is the only member with a public setter, so even the shared Empty
        /// instance can be changed through it.
        /// </summary>
        public IMobileEmulatedDevice EmulatedDevice { get; set; }

        /// <summary>
        /// The instance counts as an emulated device whenever EmulatedDevice is not null.
        /// </summary>
        public bool IsEmulatedDevice => EmulatedDevice != null;

        public bool CleanIEHistory { get; }

        public string ChromeBinaryLocation { get; }

        private BrowserAttributes()
        {
            this.Type = BrowserType.NotDefined;
        }

        /// <summary>
        /// IE history cleaning is on unless turned off. A null chromeBinaryLocation is kept as
        /// null.
        /// </summary>
        public BrowserAttributes(
            BrowserType type,
            bool isHideWindowConsole,
            bool isPrivateMode,
            ProcessWindowStyle browserWindowStyle,
            int display,
            bool browserWindowBringToFrontEnabled,
            bool browserCloseValidationEnabled,
            WebProxy webProxy,
            string userProfile,
            IMobileEmulatedDevice emulatedDevice,
            bool ignoreIESecurity = false,
            bool cleanIEHistory = true,
            string chromeBinaryLocation = null)
        {
            this.Type = type;
            this.IsHideWindowConsole = isHideWindowConsole;
            this.IsPrivateMode = isPrivateMode;
            this.BrowserWindowStyle = browserWindowStyle;
            this.Display = display;
            this.BrowserWindowBringToFrontEnabled = browserWindowBringToFrontEnabled;
            this.BrowserCloseValidationEnabled = browserCloseValidationEnabled;
            this.WebProxy = webProxy;
            this.IgnoreIESecurity = ignoreIESecurity;
            this.UserProfile = userProfile;
            this.EmulatedDevice = emulatedDevice;
            this.CleanIEHistory = cleanIEHistory;
            this.ChromeBinaryLocation = chromeBinaryLocation;
        }
    }
}

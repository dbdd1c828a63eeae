using PrineRo.Common.Abstractions.MobileWeb;

namespace PrineRo.Common.Abstractions
{
    using PrineRo.Common.Global.Web;
    using System;

    /// <summary>
    /// Id is a Guid distinct from SessionId, which is the WebDriver session string. The two are not
    /// interchangeable.
    /// </summary>
    public interface IWebBrowser
    {
        /// <summary>
        /// The unique of the session id.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Web inspector browser name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Current active browser tab identifier.
        /// </summary>
        string ActiveTabId { get; }

        /// <summary>
        /// Web inspector browser version.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Web inspector browser webdriver session id.
        /// </summary>
        string SessionId { get; }

        /// <summary>
        /// Web inspector browser type.
        /// </summary>
        BrowserType BrowserType { get; }

        /// <summary>
        ///  Browser Emulated Device configured for current Browser instance
        /// </summary>
        IMobileEmulatedDevice EmulatedDevice { get; }
    }
}

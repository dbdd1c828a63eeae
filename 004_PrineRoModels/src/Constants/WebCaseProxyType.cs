using System.ComponentModel;

namespace PrineRo.Models.Constants
{
    /// <summary>
    /// This enum describes the proxy that are available to browsers.
    /// </summary>
    public enum WebCaseProxyType
    {
        /// <summary>
        /// No proxy
        /// </summary>
        [Description("No proxy")]
        NoProxy = 0,

        /// <summary>
        /// Uses Internet Explorer's auto-detect settings.
        /// </summary>
        [Description("Automatic detection")]
        AutoDetect,

        /// <summary>
        /// Uses a PAC file to configure proxy communication.
        /// </summary>
        [Description("Automatic from URL")]
        ProxyAutoConfigure,

        /// <summary>
        /// Uses manually configured settings to configure proxy communication.
        /// </summary>
        [Description("Manual settings")]
        Manual
    }
}

using System.ComponentModel;

namespace PrineRo.Models.Models.Web.Constants
{
    /// <summary>
    /// Operating system of a Selenium grid platform; the description is the platform's display
    /// name.
    /// </summary>
    public enum SeleniumGridPlatformType
    {
        Windows,
        [Description("macOS")]
        MacOS,
        Linux,
        Android,
        [Description("iOS")]
        IOS
    }
}

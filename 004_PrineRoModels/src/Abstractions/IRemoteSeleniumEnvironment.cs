using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Constants;
using PrineRo.Common.Global.Web;
using PrineRo.Common.Parameters;
using PrineRo.Models.BusinessModels.Environments;
using PrineRo.Models.Models.Web;
using PrineRo.Models.Models.Web.Platform.Base;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Settings for a remote browser session: browser, resolution and optional mobile emulation.
    /// </summary>
    public interface IRemoteSeleniumEnvironment
	{
        BrowserType BrowserType { get; }
        string BrowserVersion { get; }
        /// <summary>
        /// Platform and CaseExecutionSession are settable; the other properties are read-only.
        /// </summary>
        BaseSeleniumGridPlatform Platform { get; set; }
        CaseExecutionSession CaseExecutionSession { get; set; }
        RemoteSeleniumVideoOption VideoOption { get; }
        Resolution Resolution { get; }
        IMobileEmulatedDevice MobileDevice { get; }
        MobileDeviceOrientation MobileDeviceOrientation { get; }

        /// <summary>
        /// Gives back a client for a session that already exists, looked up by its id.
        /// </summary>
        IRemoteSeleniumClient GetClient(string sessionId);
    }
}

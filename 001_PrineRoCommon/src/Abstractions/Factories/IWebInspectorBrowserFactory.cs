using System.Threading;
using PrineRo.Common.Global.Web;

namespace PrineRo.Common.Abstractions.Factories
{
    public interface IWebInspectorBrowserFactory
    {
        /// <summary>
        /// The token lets a caller cancel creating the browser.
        /// </summary>
        IWebInspectorBrowser New(BrowserAttributes attributes, CancellationToken token);

        #region Information

        string SessionId { get; }

        string SessionInfo { get; }

        #endregion
    }
}

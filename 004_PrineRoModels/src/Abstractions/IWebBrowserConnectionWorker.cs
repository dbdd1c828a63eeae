using PrineRo.Common.Abstractions;
using PrineRo.Common.Global.Web;
using PrineRo.Models.BusinessModels;
using PrineRo.Models.Dictionaries.Library;
using PrineRo.Models.Models.Web;
using PrineRo.Models.Models.Web.XPath;
using System;
using System.Collections.Generic;
using System.Windows;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Contract for driving browser sessions; every call names its target browser by the Guid
    /// handed out through StartWebBrowser or FindWebBrowser.
    /// </summary>
    public interface IWebBrowserConnectionWorker
    {
        IWebBrowser StartWebBrowser(BrowserStartOptions options);

        IWebBrowser GetWebBrowser(Guid webBrowserId);

        WebBrowserNavigationInfo GetBrowserNavigationInfo(Guid webBrowserId);

        IWebBrowser GetDefaultWebBrowser();

        /// <summary>
        /// The active tab id defaults to an empty string, so callers may pass only the browser id.
        /// </summary>
        void SetDefaultWebBrowser(Guid webBrowserId, string activeTabId = "");

        void Navigate(Guid webBrowserId, WebNavigationMode navigaionMode, string url);

        void SetPageLoadTimeout(Guid webBrowserId, double seconds);

        void WaitUntilDocumentIsReady(Guid webBrowserId, double seconds);

        void BrowserWindowBringToFront(Guid webBrowserId);

        /// <summary>
        /// The xPath items are applied as a sequence, optionally narrowed to one occurrence; the
        /// timeout bounds the whole search in seconds.
        /// </summary>
        IEnumerable<IWebElementShortInfo> FindWebElements(Guid webBrowserId, Guid webElementId, IEnumerable<XPathItem> xPathSequence, int? xPathOccurence, bool isContainsFrameSpecifier, double executionTimeoutSeconds);

        /// <summary>
        /// Nullable count: null is a distinct result from zero, so callers must not treat it as no
        /// changes.
        /// </summary>
        int? GetDOMChangesCount(Guid webBrowserId);

        /// <summary>
        /// The DOM watchdog is started and stopped as a pair; GetDOMChangesCount reads what it has
        /// gathered in between.
        /// </summary>
        void StartWatchdogDOMChanges(Guid webBrowserId, Guid webElementId);

        void StopWatchdogDOMChanges(Guid webBrowserId);

        /// <summary>
        /// Nullable like the DOM count; pairs with StartXHRListener and StopXHRListener.
        /// </summary>
        int? GetXHRLoadingCount(Guid webBrowserId);

        void StartXHRListener(Guid webBrowserId);

        void StopXHRListener(Guid webBrowserId);

        bool BrowserPageScrollUp(Guid webBrowserId);

        bool BrowserPageScrollDown(Guid webBrowserId);

        Actions.Results.RangeResult GetNormalizeMetadtaRectangle(Guid webBrowserId, Double positionX, Double positionY, Double sizeWidth, Double sizeHeight);

        byte[] GetBrowserScreenshot(Guid webBrowserId);

        bool AddCookie(Guid webBrowserId, string cookieName, string cookieValue, string domain, string path, DateTime? expiry);

        bool DeleteCookies(Guid webBrowserId, bool isNamedClearMode, string cookieName);

        object ExecuteScript(Guid webBrowserId, string scriptValue, object[] arguments);

        Point MoveToPosition(Guid webBrowserId, Point position);

        /// <summary>
        /// Every alert call returns success as a bool and hands back the alert text through an out
        /// parameter.
        /// </summary>
        bool AlertAuthenticate(Guid webBrowserId, string username, string password, out string alertText);

        bool AlertSendText(Guid webBrowserId, string typeText, double timeoutSeconds, out string alertText);

        bool AlertAcceptOrDismiss(Guid webBrowserId, bool isAccept, double timeoutSeconds, out string alertText);

        /// <summary>
        /// With isAll set the call covers all browsers rather than only the one named; it defaults
        /// to false.
        /// </summary>
        void CloseBrowsers(Guid webBrowserId, bool isAll = false);

        Point Click(Guid webBrowserId, MouseButtonsEnum mouseButton, Point position);

        IEnumerable<WebCookie> GetCookie(Guid webBrowserId, string nameByFindCookieProperty);

        IEnumerable<WebCookie> GetCookies(Guid webBrowserId);

        IWebBrowser FindWebBrowser(string sourceType, string compareMethod, string compareValue);
    }
}

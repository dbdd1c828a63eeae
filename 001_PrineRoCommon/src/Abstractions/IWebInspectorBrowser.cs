using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows;

using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Support.UI;

using PrineRo.Common.Global;
using PrineRo.Common.Global.Web;
using System.Threading.Tasks;
using PrineRo.Common.Abstractions.MobileWeb;

using Point = System.Windows.Point;
using Size = System.Drawing.Size;

namespace PrineRo.Common.Abstractions
{
    /// <summary>
    /// One WebDriver-controlled session. Through the using aliases, Point is System.Windows.Point
    /// with doubles, while Size and Rectangle are System.Drawing types with ints. Keep the two
    /// apart when converting.
    /// </summary>
    public interface IWebInspectorBrowser : IWebBrowser, IDisposedInformer
    {
        /// <summary>
        /// Is this a inspector initialized? Session was built.
        /// </summary>
        bool IsInitialized { get; }

        /// <summary>
        /// Gets or sets the browser attributes provided during creation.
        /// </summary>
        BrowserAttributes Attributes { get; }

        /// <summary>
        /// Gets the current WebDriver process.
        /// </summary>
        Process CurrentProcess { get; }

        /// <summary>
        /// Gets or sets WebDriver current process Id.
        /// </summary>
        int DriverProcessId { get; set; }

        /// <summary>
        /// Gets or sets WebDriver current process port.
        /// </summary>
        int DriverProcessPort { get; set; }

        /// <summary>
        /// Url is the current page address. DefaultUrl is exposed separately, so the two can
        /// differ.
        /// </summary>
        string Url { get; }

        string DefaultUrl { get; }

        /// <summary>
        /// Both the PageSource property and GetPageSource are part of the contract, and
        /// implementations must serve both.
        /// </summary>
        string PageSource { get; }
        
        /// <summary>
        /// The os window text <see cref="Size"/>.
        /// </summary>
        Size WindowSize { get; }

        /// <summary>
        /// A <see cref="Point"/> describes the horizontal (x) and the vertical (y) point os monitor matched computer DPI
        /// </summary>
        DPI GetDisplayDpi();

        /// <summary>
        /// A <see cref="Point"/> describes the position relative to the web page the normalized positions of x and y, and to the monitor knows of sizes width and height.
        /// </summary>
        Tuple<Point, Point> GetNormalizeMetadataRectangle(double positionX, double positionY, double sizeWidth, double sizeHeight);

        /// <summary>
        /// Gets a system screen DPI.
        /// </summary>
        /// <returns></returns>
        DPI GetSystemDpi();

        /// <summary>
        /// Bounds relative to the dpi-aware monitor based rectangle when the rectangle is outside the browser's window.
        /// </summary>
        Rect GetWindowCanvasPerMonitorRect();

        /// <summary>
        /// Initialize browser session (create webdriver service, launch browser 
        /// </summary>
        void Initialize();

        /// <summary>
        /// A WebDriver object used for action the browser properties.
        /// </summary>
        Actions GetDriverActions();

        /// <summary>
        /// A WebDriver object used for action the browser properties of touch screen device.
        /// </summary>
        TouchActions GetDriverTouchActions();

        /// <summary>
        /// The web driver wait <see cref="WebDriverWait"/>.
        /// </summary>
        WebDriverWait GetDriverWait(TimeSpan timeout);

        /// <summary>
        /// Bring a window to top of the Z order.
        /// </summary>
        void BringToFront();

        /// <summary>
        /// A <see cref="Size"/> of the browser inapp window.
        /// </summary>
        Rectangle GetWindowCanvasRectangle();

        /// <summary>
        /// Take a screen shot of a browsers window.
        /// </summary>
        Screenshot GetScreenshot();

        /// <summary>
        /// Navigates to the specified <see cref="WebNavigationMode"/>.
        /// </summary>
        void Navigate(WebNavigationMode navigationMode, string url, bool isAsync = false);

        /// <summary>
        /// Navigates to the specified URL.
        /// </summary>
        void Navigate(string url, bool isAsync = false);

        /// <summary>
        /// Refresh current browser window Refreshes the current page.
        /// </summary>
        void RefreshPage(bool isAsync = false);

        /// <summary>
        /// Goes to the next page in the browsers window history, if any.
        /// </summary>
        void GoForward(bool isAsync = false);

        /// <summary>
        /// Goes to the previous page in the browser window history, if any.
        /// </summary>
        void GoBack(bool isAsync = false);

        /// <summary>
        /// Finds the first element matching the specified XPath query.
        /// </summary>
        /// <returns>The separate browser element.</returns>
        IWebElement FindElementByXPath(string xpath);

        /// <summary>
        /// Finds all elements matching the specified XPath query.
        /// </summary>
        /// <returns>Collection of web driver elements.</returns>
        IReadOnlyCollection<IWebElement> FindElementsByXPath(string xpath);

        /// <summary>
        /// The web driver root element for the current page.
        /// </summary>
        IWebElement GetRootElement();

        /// <summary>
        /// Search for an element on the browser ap, using native function.
        /// </summary>
        /// <param name="x">The relative coordinate of x axis.</param>
        /// <param name="y">The relative coordinate of y axis.</param>
        /// <returns>Web driver remote element.</returns>
        RemoteWebElement FindElement(double x, double y);

        /// <summary>
        /// Search for an element on the browser app by generic XPath matching the element coordinates.
        /// And get <see cref="Rect"/> absolute value of the point on the browser
        /// </summary>
        /// <param name="x">The relative coordinate of x axis.</param>
        /// <param name="y">The relative coordinate of y axis.</param>
        /// <returns>Web driver remote element and absolute value with mapping to the browser.</returns>
        Tuple<RemoteWebElement, Rect> FindElementWithLocation(double x, double y, IWebElement sourceElement = null);

        /// <summary> 
        /// The location and size <see cref="Rect"/> of a element.
        /// </summary>
        Rect GetWebElementClientRect(IWebElement sourceElement);

        /// <summary>
        /// Executes JavaScript in the context of the web window.
        /// </summary>
        /// <param name="script">JavaScript code.</param>
        /// <returns>The value returned by the script.</returns>
        object ExecuteJavaScript(string script);

        /// <summary>
        /// Executes JavaScript in the context of the currently selected window with additional arguments.
        /// </summary>
        /// <param name="script">JavaScript code.</param>
        /// <param name="args">A list of arguments.</param>
        /// <returns>The value returned by the script.</returns>
        object ExecuteScript(string script, params object[] args);

        /// <summary>
        /// Inject a script by JavaScript in the context of the currently selected window with additional arguments.
        /// </summary>
        /// <param name="script">JavaScript code.</param>
        /// <param name="args">A list of arguments.</param>
        void InjectJavaScript(string script, params object[] args);

        /// <summary>
        /// Switch to default frame content web driver element for the current page if browser available.
        /// </summary>
        bool SwitchToParentFrame();

        /// <summary>
        /// Switch to default frame(main) content web driver element for the current page if browser available.
        /// </summary>
        bool SwitchToDefaultContent();

        /// <summary>
        /// Switch to special frame web driver element for the current page if browser available.
        /// </summary>
        void SwitchToFrame(IWebElement seleniumWebElement);

        /// <summary>
        /// Switch to the special tab if it available.
        /// </summary>
        /// <param name="tabHandler">Browsers tab handler</param>
        bool SwitchToTab(string tabHandler);

        /// <summary>
        /// Close the special tab if it available.
        /// </summary>
        /// <param name="tabHandler">Browsers tab handler</param>
        bool CloseTab(string tabHandler);

        /// <summary>
        /// Gets a list of the handles for all tabs available.
        /// </summary>
        /// <remarks>
        /// WebDriver treats tabs and windows as the same concept.
        /// Marionette implementation switches to Tabs only.
        /// ChromeDriver implementation switches to Tabs only.
        /// </remarks>
        List<string> GetWindowHandlers();

        /// <summary>
        /// The pointer of identifier for the browsers current window tab.
        /// </summary>
        string GetActiveTab();

        /// <summary>
        /// Returns the height available for scrolling, for use with the Scroll methods below.
        /// </summary>
        int GetScrollAvailHeight();

        /// <summary>
        /// uint rules out negative steps, so direction comes from the method name, not the sign.
        /// The default step is 0.
        /// </summary>
        bool ScrollDown(uint step = 0);

        bool ScrollUp(uint step = 0);

        bool ScrollRight(uint step = 0);

        bool ScrollLeft(uint step = 0);

        /// <summary>
        /// Time before a browser search, for the element to appear
        /// </summary>
        void SetWaitSearchTimeout(TimeSpan timeout);

        /// <summary>
        /// Time a browser should wait for the page to load
        /// </summary>
        void SetPageLoadTimeout(TimeSpan timeout);

        /// <summary>
        /// Takes an explicit timeout, unlike WaitUntilPageIsLoaded, which takes none.
        /// </summary>
        void WaitUntilDocumentIsReady(TimeSpan timeout);

        string GetTitle();

        bool CheckBrowserClosed();

        void WaitUntilPageIsLoaded();

        /// <summary>
        /// Cookie here is OpenQA.Selenium.Cookie. WebDriver returns only cookies visible to the
        /// current page.
        /// </summary>
        IReadOnlyCollection<Cookie> GetAllCookies();

        Cookie GetCookie(string name);

        /// <summary>
        /// Under WebDriver rules, a null expiry adds a session cookie. The bool reports the
        /// outcome.
        /// </summary>
        bool AddCookie(string name, string value, string domain, string path, DateTime? expiry);

        bool DeleteAllCookies();

        bool DeleteCookie(string name);

        /// <summary>
        /// Sends a sequence of keystrokes to the browser <see cref="Keys"/> for composition.
        /// </summary>
        void SendKeys(string keys);
 
        /// <summary>
        /// Gets a alert that will handle interactions with a native dialog.
        /// </summary>
        IAlert GetAlert();

        /// <summary>
        /// Pass the IAlert obtained from GetAlert to the alert members that follow.
        /// </summary>
        void WaitAlertPresentation(TimeSpan timeout);

        bool AlertAcceptOrDismiss(IAlert alert, bool isAccept);

        /// <summary>
        /// Unlike SendKeys(string), this overload types into the alert and returns a result.
        /// </summary>
        bool SendKeys(IAlert alert, string keys);

        bool AlertAuthenticate(IAlert alert, string username, string password);

        /// <summary>
        /// The mouse members take and return System.Windows.Point with double coordinates.
        /// </summary>
        Point MoveToPosition(Point position);

        Point MouseLeftClick(Point position);

        Point MouseRightClick(Point position);

        Point MouseDoubleLeftClick(Point position);

        Point MouseDoubleRightClick(Point position);

        /// <summary>
        /// Updates the internal UI Automation tree by finding all elements from scratch.
        /// </summary>
        void UpdateAutomationUiElements();

        /// <summary>
        /// Is WebInspector alive. 
        /// Not disposedInformer and browsers is open.
        /// </summary>
        bool IsHandleActive(IntPtr handle);

        /// <summary>
        /// The source browser element <see cref="OpenQA.Selenium.IWebElement"/> with Improper information.
        /// </summary>
        IWebInspectorElement GetBrowserElement(IWebElement sourceWebElement);

        /// <summary>
        /// The source browser element <see cref="OpenQA.Selenium.IWebElement"/> with proper information to find exactly one.
        /// </summary>
        IWebInspectorElement GetBrowserElement(IWebElement sourceWebElement,
                                               IReadOnlyList<PrineRo.Models.Models.Web.XPath.XPathItem> xPathSequence,
                                               int? xPathOccurence,
                                               bool isContainsFrameSpecifier,
                                               List<IWebInspectorElement> parents);

        IWebInspectorElement GetActiveElement();

        string GetPageSource();

        /// <summary>
        /// Inject, Start, GetDOMChangesCount and Stop form one group. The count is nullable.
        /// </summary>
        void InjectWatchdogDOMChanges();

        void StartWatchdogDOMChanges();

        void StopWatchdogDOMChanges();

        int? GetDOMChangesCount();

        /// <summary>
        /// The XHR listener follows the same pattern: inject, start, read the nullable count, stop.
        /// </summary>
        void InjectXHRListener();

        void StartXHRListener();

        int? GetXHRLoadingCount();

        void StopXHRListener();

        /// <summary>
        /// Async counterpart of the Dispose inherited through IDisposedInformer.
        /// </summary>
        Task DisposeAsync();
    }
}

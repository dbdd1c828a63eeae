using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Support.UI;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Extensions;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.MobileWeb;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.Web.XPath;

namespace PrineRo.Common.Global.Web.Selenium
{
	/// <summary>
	/// Thin wrapper that forwards every call to Browser. With no browser, most members return null,
	/// false, 0, Guid.Empty or a default value instead of throwing.
	/// </summary>
	public class SeleniumWrapper : IWebInspector
	{
		protected IWebInspectorBrowser Browser { get; }
		private bool isBrowserClosed;
		private readonly Logger logger = LogManager.GetCurrentClassLogger();

		public SeleniumWrapper(IWebInspectorBrowser browser)
		{
			Browser = browser;
			// Closure is pushed through BrowserClosed only when a process is known. Otherwise it
			// is found only by polling CheckBrowserClosed.
			if (Browser?.CurrentProcess != null)
			{
				Browser.CurrentProcess.Exited += OnBrowserExited;
			}
		}

		public string Name => Browser?.Name;

		public string ActiveTabId => Browser?.GetActiveTab();

		public string Version => Browser?.Version;

		public string DefaultUrl => Browser.DefaultUrl;

		public string PageSource { get; }

		public Size WindowSize { get; }

		public string Url
		{
			get
			{
				// Any failure reads as null, so callers can ask for the address after the browser
				// has gone away.
				try
				{
					return Browser?.Url;
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		public BrowserAttributes Attributes => Browser?.Attributes;


		public Process CurrentProcess => Browser?.CurrentProcess;

		public int DriverProcessId
		{
			// 0 means no browser. The setter ignores the value, so the id always comes from
			// Browser.
			get => Browser?.DriverProcessId ?? 0;
			set { }
		}

		public int DriverProcessPort
		{
			get => Browser?.DriverProcessPort ?? 0;
			set { }
		}

		public string SessionId => Browser?.SessionId;

		public void Initialize()
		{
			Browser?.Initialize();
		}

		public Actions GetDriverActions()
		{
			return Browser?.GetDriverActions();
		}

		public TouchActions GetDriverTouchActions()
		{
			return Browser?.GetDriverTouchActions();
		}

		public WebDriverWait GetDriverWait(TimeSpan timeout)
		{
			return Browser?.GetDriverWait(timeout);
		}

		public IWebInspectorElement GetBrowserElement(IWebElement sourceWebElement)
		{
			return Browser?.GetBrowserElement(sourceWebElement);
		}

		public IWebInspectorElement GetBrowserElement(IWebElement sourceWebElement, IReadOnlyList<XPathItem> xPathSequence, int? xPathOccurence, bool isContainsFrameSpecifier, List<IWebInspectorElement> parents)
		{
			return Browser?.GetBrowserElement(sourceWebElement, xPathSequence, xPathOccurence, isContainsFrameSpecifier, parents);
		}

		public IWebInspectorElement GetActiveElement()
		{
			return Browser?.GetActiveElement();
		}

		public void BringToFront()
		{
			Browser?.BringToFront();
		}

		public Rectangle GetWindowCanvasRectangle()
		{
			// An all-zero Rectangle when there is no browser.
			return Browser?.GetWindowCanvasRectangle() ?? default;
		}

		public Screenshot GetScreenshot()
		{
			return Browser?.GetScreenshot();
		}

		public void Navigate(string url, bool isAsync = false)
		{
			Browser?.Navigate(url, isAsync);
		}

		public void RefreshPage(bool isAsync = false)
		{
			Browser?.RefreshPage(isAsync);
		}

		public void GoForward(bool isAsync = false)
		{
			Browser?.GoForward(isAsync);
		}

		public void GoBack(bool isAsync = false)
		{
			Browser?.GoBack(isAsync);
		}

		public IWebElement FindElementByXPath(string xpath)
		{
			return Browser?.FindElementByXPath(xpath);
		}

		public IReadOnlyCollection<IWebElement> FindElementsByXPath(string xpath)
		{
			return Browser?.FindElementsByXPath(xpath);
		}

		public IWebElement GetRootElement()
		{
			return Browser?.GetRootElement();
		}

		public RemoteWebElement FindElement(double x, double y)
		{
			return Browser?.FindElement(x, y);
		}

		public Tuple<RemoteWebElement, System.Windows.Rect> FindElementWithLocation(double x, double y, IWebElement sourceElement = null)
		{
			return Browser?.FindElementWithLocation(x, y, sourceElement);
		}

		public System.Windows.Rect GetWebElementClientRect(IWebElement sourceElement)
		{
			// Rect.Empty rather than a zero-sized rect when there is no browser, so callers can
			// tell "no browser" apart from a real element at the origin.
			return Browser?.GetWebElementClientRect(sourceElement) ?? System.Windows.Rect.Empty;
		}

		public object ExecuteJavaScript(string script)
		{
			return Browser?.ExecuteJavaScript(script);
		}

		/// <summary>
		/// Execute JavaScript in the active document using a driver's executor
		/// </summary>
		public object ExecuteScript(string script, params object[] args)
		{
			// Stale elements, invalid driver state and open alerts are logged at debug level and
			// turned into null; any other exception reaches the caller. A null result can also
			// mean the script itself returned nothing.
			try
			{
				return Browser?.ExecuteScript(script, args);
			}
			catch (StaleElementReferenceException ex)
			{
				logger.Debug(ex, ex.Message);
				return null;
			}
			catch (InvalidOperationException ex)
			{
				logger.Debug(ex, ex.Message);
				return null;
			}
			catch (UnhandledAlertException ex)
			{
				logger.Debug(ex, ex.Message);
				return null;
			}
		}

		/// <summary>
		/// Inject JavaScript in the active document
		/// </summary>
		public void InjectJavaScript(string script, params object[] args)
		{
			Browser?.InjectJavaScript(script, args);
		}

		/// <summary>
		/// Switch the current frame to the parent frame
		/// </summary>
		public bool SwitchToParentFrame()
		{
			try
			{
				// False both when there is no browser and when the driver rejects the switch.
				return Browser?.SwitchToParentFrame() ?? false;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		public bool SwitchToDefaultContent()
		{
			try
			{
				return Browser?.SwitchToDefaultContent() ?? false;
			}
			catch (InvalidOperationException)
			{
				return false;
			}
		}

		public void SwitchToFrame(IWebElement seleniumWebElement)
		{
			// A rejected switch is swallowed with no result, so the caller cannot tell whether the
			// frame changed.
			try
			{
				Browser?.SwitchToFrame(seleniumWebElement);
			}
			catch (InvalidOperationException)
			{
			}
		}

		public bool SwitchToTab(string tabHandler)
		{
			return Browser?.SwitchToTab(tabHandler) ?? false;
		}

		/// <summary>
		/// Close a tab by its window handle.
		/// </summary>
		/// <param name="tabHandler">Window handle of the tab to close</param>
		/// <returns>Whether a tab was able to close</returns>
		public bool CloseTab(string tabHandler)
		{
			// Any exception from the driver is reported as false.
			try
			{
				return Browser?.CloseTab(tabHandler) ?? false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the maximum scroll vertical bar height
		/// </summary>
		public int GetScrollAvailHeight()
		{
			return Browser?.GetScrollAvailHeight() ?? 0;
		}

		public bool ScrollDown(uint step = 0)
		{
			// The step value is passed through unchanged; 0 is the default.
			return Browser?.ScrollDown(step) ?? false;
		}

		public bool ScrollUp(uint step = 0)
		{
			return Browser?.ScrollUp(step) ?? false;
		}

		public bool ScrollRight(uint step = 0)
		{
			return Browser?.ScrollRight(step) ?? false;
		}

		public bool ScrollLeft(uint step = 0)
		{
			return Browser?.ScrollLeft(step) ?? false;
		}

		public void WaitUntilDocumentIsReady(TimeSpan timeout)
		{
			Browser?.WaitUntilDocumentIsReady(timeout);
		}

		public void WaitUntilPageIsLoaded()
		{
			Browser?.WaitUntilPageIsLoaded();
		}

		public string GetTitle()
		{
			return Browser?.GetTitle();
		}

		/// <summary>
		/// Wait for the page to be loaded.
		/// </summary>
		public void WaitPageLoaded()
		{
			// Same wait as WaitUntilPageIsLoaded, except that timeouts and driver errors are only
			// logged and the call returns normally.
			try
			{
				Browser?.WaitUntilPageIsLoaded();
			}
			catch (TimeoutException ex)
			{
				logger.Debug(ex, ex.Message);
			}
			catch (InvalidOperationException ex)
			{
				logger.Debug(ex, ex.Message);
			}
			catch (WebDriverException ex)
			{
				logger.Debug(ex, ex.Message);
			}
		}

		public System.Windows.Point MoveToPosition(System.Windows.Point position)
		{
			return Browser?.MoveToPosition(position) ?? default;
		}

		public System.Windows.Point MouseLeftClick(System.Windows.Point position)
		{
			return Browser?.MouseLeftClick(position) ?? default;
		}

		public System.Windows.Point MouseRightClick(System.Windows.Point position)
		{
			return Browser?.MouseRightClick(position) ?? default;
		}

		public System.Windows.Point MouseDoubleLeftClick(System.Windows.Point position)
		{
			return Browser?.MouseDoubleLeftClick(position) ?? default;
		}

		public System.Windows.Point MouseDoubleRightClick(System.Windows.Point position)
		{
			return Browser?.MouseDoubleRightClick(position) ?? default;
		}

		public void SetWaitSearchTimeout(TimeSpan timeout)
		{
			Browser?.SetWaitSearchTimeout(timeout);
		}

		public void SetPageLoadTimeout(TimeSpan timeout)
		{
			Browser?.SetPageLoadTimeout(timeout);
		}

		public bool AddCookie(string name, string value, string domain, string path, DateTime? expiry)
		{
			return Browser?.AddCookie(name, value, domain, path, expiry) ?? false;
		}

		public bool DeleteAllCookies()
		{
			return Browser?.DeleteAllCookies() ?? false;
		}

		public bool DeleteCookie(string name)
		{
			return Browser?.DeleteCookie(name) ?? false;
		}

		public IReadOnlyCollection<Cookie> GetAllCookies()
		{
			return Browser?.GetAllCookies();
		}

		public Cookie GetCookie(string name)
		{
			return Browser?.GetCookie(name);
		}

		public void SendKeys(string keys)
		{
			Browser?.SendKeys(keys);
		}

		public void WaitAlertPresentation(TimeSpan timeout)
		{
			// A zero timeout skips the wait entirely rather than polling once.
			if (timeout == TimeSpan.Zero)
			{
				return;
			}

			Browser?.WaitAlertPresentation(timeout);
		}

		public IAlert GetAlert()
		{
			try
			{
				// When no alert is open this returns null instead of throwing.
				return Browser?.GetAlert();
			}
			catch (NoAlertPresentException)
			{
				return null;
			}
		}

		public bool AlertAuthenticate(IAlert alert, string username, string password)
		{
			return Browser?.AlertAuthenticate(alert, username, password) ?? false;
		}

		public bool AlertAcceptOrDismiss(IAlert alert, bool isAccept)
		{
			return Browser?.AlertAcceptOrDismiss(alert, isAccept) ?? false;
		}

		public bool SendKeys(IAlert alert, string keys)
		{
			try
			{
				// Any exception is reported as false.
				return Browser?.SendKeys(alert, keys) ?? false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public BrowserType BrowserType => Browser?.BrowserType ?? BrowserType.NotDefined;

		public IMobileEmulatedDevice EmulatedDevice => Browser.EmulatedDevice;

		/// <summary>
		/// Normal is used when either the browser or its attributes are missing.
		/// </summary>
		public ProcessWindowStyle BrowserWindowStyle => Browser?.Attributes?.BrowserWindowStyle ?? ProcessWindowStyle.Normal;

		public Guid Id => Browser?.Id ?? Guid.Empty;

		public bool IsInitialized => Browser?.IsInitialized ?? false;

		public void Navigate(WebNavigationMode navigationMode, string url = "", bool isAsync = false)
		{
			Browser?.Navigate(navigationMode, url, isAsync);
		}

		public string GetPageSource()
		{
			return Browser?.PageSource;
		}

		public void InjectWatchdogDOMChanges()
		{
			Browser?.InjectWatchdogDOMChanges();
		}

		public void StartWatchdogDOMChanges()
		{
			Browser?.StartWatchdogDOMChanges();
		}

		public void StopWatchdogDOMChanges()
		{
			Browser?.StopWatchdogDOMChanges();
		}

		public int? GetDOMChangesCount()
		{
			return Browser?.GetDOMChangesCount();
		}

		public void InjectXHRListener()
		{
			Browser?.InjectXHRListener();
		}

		public void StartXHRListener()
		{
			Browser?.StartXHRListener();
		}

		public int? GetXHRLoadingCount()
		{
			return Browser?.GetXHRLoadingCount();
		}

		public void StopXHRListener()
		{
			Browser?.StopXHRListener();
		}

		public string GetActiveTab()
		{
			return Browser?.GetActiveTab();
		}

		public event EventHandler<EventArgs> BrowserClosed;

		private void OnBrowserClosed()
		{
			BrowserClosed?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Process.Exited is raised on a thread-pool thread, so BrowserClosed handlers may run off
		/// the caller's thread.
		/// </summary>
		private void OnBrowserExited(object sender, EventArgs e)
		{
			isBrowserClosed = true;
			OnBrowserClosed();
		}

		public bool IsAlive()
		{
			// False as soon as disposal starts, even if the browser has not yet reported closing.
			return !IsDisposing && !CheckBrowserClosed();
		}

		public bool CheckBrowserClosed()
		{
			// The fastest check.
			if (isBrowserClosed)
			{
				return true;
			}
			//A null browser is a closed browser
			if(Browser?.ToString().Contains("null") ?? true)
			{
				return true;
			}

			// Only reached when the cheap checks pass; this asks the browser itself.
			return Browser?.CheckBrowserClosed() ?? true;
		}

		public async Task<bool> CheckBrowserClosedAsync()
		{
			// Runs the check on the thread pool so the caller is not blocked.
			return await Task.Run(() => CheckBrowserClosed());
		}

		#region IDisposable Support

		public bool IsDisposing { get; private set; }

		~SeleniumWrapper()
		{
			// Dispose(false) returns at once, so the browser is released only through an explicit
			// Dispose.
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}

			// Guards against repeated disposal. IsDisposing never goes back to false.
			if (IsDisposing)
			{
				return;
			}

			IsDisposing = true;

			// Unsubscribe first, so a process exit from here on no longer raises BrowserClosed.
			if (Browser?.CurrentProcess != null)
			{
				Browser.CurrentProcess.Exited -= OnBrowserExited;
			}

			Browser?.Dispose();

			OnDisposed();
		}

		public event EventHandler<EventArgs> Disposed;

		private void OnDisposed()
		{
			// Raised on the thread pool, so handlers may run after Dispose has returned and on
			// another thread.
			Task.Run(() => { Disposed?.Invoke(this, EventArgs.Empty); });
		}

		#endregion

		public DPI GetDisplayDpi()
		{
			return Browser?.GetDisplayDpi();
		}

		public Tuple<System.Windows.Point, System.Windows.Point> GetNormalizeMetadataRectangle(double positionX, double positionY, double sizeWidth, double sizeHeight)
		{
			return Browser?.GetNormalizeMetadataRectangle(positionX, positionY, sizeWidth, sizeHeight);
		}

		public DPI GetSystemDpi()
		{
			return Browser?.GetSystemDpi();
		}

		public System.Windows.Rect GetWindowCanvasPerMonitorRect()
		{
			return Browser?.GetWindowCanvasPerMonitorRect() ?? System.Windows.Rect.Empty;
		}

		public void UpdateAutomationUiElements()
		{
			Browser?.UpdateAutomationUiElements();
		}

		public List<string> GetWindowHandlers()
		{
			return Browser?.GetWindowHandlers();
		}

		public bool IsHandleActive(IntPtr handle)
		{
			return Browser?.IsHandleActive(handle) ?? false;
		}

		public Task DisposeAsync()
		{
			// A second call returns a completed task without waiting for the first disposal to
			// finish.
			return !IsDisposing ? Task.Run(() => Dispose()) : Task.FromResult(false);
		}

		public IWebElement FindShadowRootElement(IWebElement element)
		{
			// With no element, the shadow root is looked up from the document by script. The
			// result is null if the script yields a non-element or ExecuteScript swallowed an
			// error.
			return element == null ? ExecuteScript(JavaScripts.GetShadowRootFromDocument) as IWebElement : element.FindShadowRootElement(this);
		}
	}
}

using System;
using System.Windows;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Global.Web;
using OpenQA.Selenium;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Touch-driven wrapper: taps and double taps for left clicks, and a long press for either
    /// right click.
    /// </summary>
    internal class iOSWebElement : BaseWebElementWrapper<IWebInspectorBrowser>
    {
        public iOSWebElement(IWebElement sourceWebElement, IWebInspectorBrowser parentWebBrowser) : base(sourceWebElement, parentWebBrowser)
        {
        }

        protected override void MouseLeftClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            // Scroll first so the tap hits the element; failures to scroll are ignored inside
            // ScrollToMe.
            ScrollToMe(parentWebBrowser, webElement);
            parentWebBrowser.GetDriverTouchActions().SingleTap(webElement).Build().Perform();
        }

        protected override void MouseDoubleLeftClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            ScrollToMe(parentWebBrowser, webElement);
            parentWebBrowser.GetDriverTouchActions().DoubleTap(webElement).Build().Perform();
        }

        protected override void MouseRightClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            // Right clicks become a long press with no scroll beforehand.
            parentWebBrowser.GetDriverTouchActions().LongPress(webElement).Build().Perform();
        }

        protected override void MouseDoubleRightClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            // No touch form of a double right click exists, so one long press is sent.
            parentWebBrowser.GetDriverTouchActions().LongPress(webElement).Build().Perform();
        }

        protected override void ScrollToMe(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            // Best-effort scroll: listed exceptions are swallowed and the caller's gesture still
            // runs.
            try
            {
                // A null browser means nothing to move to, so return without acting.
                if (parentWebBrowser == null) return;
                parentWebBrowser.GetDriverActions().MoveToElement(webElement).Build().Perform();
            }
            catch (FormatException)
            {
            }
            catch (WebDriverException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }
    }
}

using System;
using System.Windows;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Global.Web;
using OpenQA.Selenium;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Touch-driven wrapper: left clicks map to taps and right clicks to long presses, since there
    /// is no mouse pointer.
    /// </summary>
    internal class AndroidWebElement : BaseWebElementWrapper<IWebInspectorBrowser>
    {
        public AndroidWebElement(IWebElement sourceWebElement, IWebInspectorBrowser parentWebBrowser) : base(sourceWebElement, parentWebBrowser)
        {
        }

        protected override void MouseLeftClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            // Bring the element into view first so the tap lands on it; ScrollToMe never throws
            // for driver errors.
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
            // Long press stands in for a right click and does not scroll first.
            parentWebBrowser.GetDriverTouchActions().LongPress(webElement).Build().Perform();
        }

        protected override void MouseDoubleRightClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            // A double right click has no touch counterpart, so it is the same single long press.
            parentWebBrowser.GetDriverTouchActions().LongPress(webElement).Build().Perform();
        }

        protected override void ScrollToMe(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            // Scrolling is best effort: driver, format and invalid-operation errors are swallowed
            // so the tap is still tried.
            try
            {
                // With no browser there is nothing to scroll, so skip silently.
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

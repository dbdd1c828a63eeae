using PrineRo.Common.Abstractions;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global;
using PrineRo.Common.Global.Web;
using Newtonsoft.Json;
using OpenQA.Selenium;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Support.Extensions;
using OpenQA.Selenium.Support.Events;
using System;
using System.Drawing;
using System.Windows;
using Point = System.Drawing.Point;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Internet Explorer wrapper with its own position lookup, drag-and-drop and scrolling.
    /// </summary>
    class InternetExplorerWebElement : BaseWebElementWrapper<IWebInspectorBrowser>
    {
        public InternetExplorerWebElement(IWebElement sourceWebElement, IWebInspectorBrowser parentWebBrowser) :
            base(sourceWebElement, parentWebBrowser)
        {
        }

        protected override System.Windows.Point GetPosition(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
                if (webElement is RemoteWebElement)
            {
                // Waits until the on-screen location can be read instead of failing on the first
                // attempt.
                return ((RemoteWebElement)webElement).WaitUntilPropertyIsAvailable(x => ((RemoteWebElement)x).LocationOnScreenOnceScrolledIntoView).ToPoint();
            }

            return webElement.WaitUntilPropertyIsAvailable(x => x.Location).ToPoint();
        }

        protected override void DragDropToWebElement(IWebInspectorBrowser parentWebBrowser, IWebElement fromWebElement,
            IWebElement toWebElement)
        {
            // Location, hash code and text are captured before the script drag, so a change
            // afterwards shows the drop took effect.
            Point elementPosition = fromWebElement.Location;
            int xPos = elementPosition.X;
            int yPos = elementPosition.Y;
            int first = fromWebElement.GetHashCode();
            var text = fromWebElement.Text;

            parentWebBrowser.ExecuteScript(JavaScripts.DragDropWebElement, fromWebElement, toWebElement);

            try
            {
                int second = fromWebElement.GetHashCode();
                string text2 = fromWebElement.Text;
                elementPosition = fromWebElement.Location;

                // The drop counts as failed only if position, hash and text are all unchanged;
                // empty and null text count as equal.
                if (elementPosition.X == xPos && elementPosition.Y == yPos && second == first &&
                    ((string.IsNullOrEmpty(text2) && string.IsNullOrEmpty(text)) ||
                     (!string.IsNullOrEmpty(text2) && text2.Equals(text))))
                {
                    // Second attempt uses Selenium native drag-and-drop when the script left the
                    // element unchanged.
                    parentWebBrowser.GetDriverActions().DragAndDrop(fromWebElement, toWebElement).Build().Perform();
                }

                // Only the location is read again here; hash and text keep the values read after
                // the script drag.
                elementPosition = fromWebElement.Location;

                if (elementPosition.X == xPos && elementPosition.Y == yPos && second == first &&
                    ((string.IsNullOrEmpty(text2) && string.IsNullOrEmpty(text)) ||
                     (!string.IsNullOrEmpty(text2) && text2.Equals(text))))
                {
                    // Last attempt presses, moves and releases by hand if the element still has
                    // not moved.
                    parentWebBrowser.GetDriverActions().ClickAndHold(fromWebElement).MoveToElement(toWebElement)
                        .Release(toWebElement).Build().Perform();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        protected override void ScrollToMe(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            try
            {
                if (parentWebBrowser == null)
                    return;
                System.Windows.Point elementPos = GetPosition(parentWebBrowser, webElement);
                // Position is rounded up to whole pixels before the scroll offsets are worked out.
                var pyFloat = (int)Math.Ceiling(elementPos.Y);
                var pxFloat = (int)Math.Ceiling(elementPos.X);
                var height = parentWebBrowser.WindowSize.Height / 2;
                var width = parentWebBrowser.WindowSize.Width / 2;
                // Scrolls so the element lands near the window centre, e.g. Y 900 in an 800 high
                // window scrolls down 500.
                int num = pyFloat - height;
                if (num > 0)
                {
                    parentWebBrowser.ScrollDown((uint)num);
                }
                else if (num < 0)
                {
                    // A negative offset is turned positive because the scroll methods take
                    // unsigned amounts.
                    parentWebBrowser.ScrollUp((uint)Math.Abs(num));
                }

                int num2 = pxFloat - width;
                if (num2 > 0)
                {
                    parentWebBrowser.ScrollRight((uint)num2);
                }
                else if (num2 < 0)
                {
                    parentWebBrowser.ScrollLeft((uint)Math.Abs(num2));
                }


                // Pointer move runs after both scrolls so it aims at the final element position.
                MoveToMe(parentWebBrowser, webElement);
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

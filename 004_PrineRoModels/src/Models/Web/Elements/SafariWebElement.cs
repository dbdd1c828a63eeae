using System;
using System.Linq;
using System.Windows;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Global.Web;
using PrineRo.Common.Helpers.Web;
using OpenQA.Selenium;
using OpenQA.Selenium.Remote;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Safari wrapper: hover and double click go through injected scripts, while single and right
    /// clicks hit screen coordinates.
    /// </summary>
    internal class SafariWebElement : BaseWebElementWrapper<IWebInspectorBrowser>
    {
        public SafariWebElement(IWebElement sourceWebElement, IWebInspectorBrowser parentWebBrowser) : base(sourceWebElement, parentWebBrowser)
        {
        }

        protected override void MoveToMe(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            parentWebBrowser.ExecuteScript(JavaScripts.HoverWebElement, webElement);
        }

        protected override void MouseLeftClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            ScrollToMe(parentWebBrowser, webElement);
            // The click goes to screen coordinates, so it must follow the scroll, which changes
            // the element's on-screen position.
            parentWebBrowser.MouseLeftClick(GetPositionCenter(webElement));
        }

        protected override void MouseDoubleLeftClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            ScrollToMe(parentWebBrowser, webElement);
            parentWebBrowser.ExecuteScript(JavaScripts.DoubleLeftClick, webElement);
        }

        protected override void MouseRightClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            ScrollToMe(parentWebBrowser, webElement);
            parentWebBrowser.MouseRightClick(GetPositionCenter(webElement));
        }

        protected override void MouseDoubleRightClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            ScrollToMe(parentWebBrowser, webElement);
            parentWebBrowser.MouseDoubleRightClick(GetPositionCenter(webElement));
        }

        /// <summary>
        /// Screen point at the element's centre; e.g. location (100, 40) with size 50x20 gives
        /// (125, 50). Integer division drops odd halves.
        /// </summary>
        private Point GetPositionCenter(IWebElement webElement)
        {
            // Reading this property scrolls the element into view as a side effect; a
            // non-RemoteWebElement makes the cast throw.
            var center = ((RemoteWebElement) webElement).LocationOnScreenOnceScrolledIntoView;
            return new Point(center.X + (webElement.Size.Width/2), center.Y + (webElement.Size.Height/2));
        }

        protected override string SelectDropDownOption(IWebInspectorBrowser parentWebBrowser, IWebElement webElement, WebDropdownSelectionType selectionType, WebTextFilterEnum filterMethod, string value)
        {
            var text = value;
            // Index, regex and exact selections are passed straight to the page script; the
            // remaining partial text filters fall through to the XPath search below.
            if (selectionType == WebDropdownSelectionType.ByIndex || filterMethod == WebTextFilterEnum.Regex || filterMethod == WebTextFilterEnum.Exact)
            {
                switch (selectionType)
                {
                    case WebDropdownSelectionType.ByValue:
                        parentWebBrowser.ExecuteScript(JavaScripts.SetDropdownByValue, webElement, value);
                        break;
                    case WebDropdownSelectionType.ByIndex:
                        // A non-numeric index makes int.Parse throw FormatException.
                        parentWebBrowser.ExecuteScript(JavaScripts.SetDropdownByIndex, webElement, int.Parse(value));
                        break;
                    default:
                        parentWebBrowser.ExecuteScript(JavaScripts.SetDropdownByText, webElement, value);
                        break;
                }
            }
            else
            {
                var xPathHelper = new XPathHelper(true);
                var searchType = selectionType == WebDropdownSelectionType.ByText ? XPathHelper.By.Text : XPathHelper.By.Value;
                var mode = filterMethod == WebTextFilterEnum.EndsWith ? "ends-with" : filterMethod == WebTextFilterEnum.StartsWith ? "starts-with" : "contains";
                // The leading dot scopes the search to this dropdown, and [1] keeps only the first
                // matching option.
                var xPath = "." + xPathHelper.GetXPath(new[] { value }, mode, searchType) + "[1]";
                var option = FindElementsByXPath(SourceWebElement, xPath).FirstOrDefault();
                // No matching option is an error rather than a silent no-op.
                if (option == null) throw new Exception("Could not found dropdown option");
                // Return the option's real text or value, not the partial filter string the caller
                // passed.
                text = selectionType == WebDropdownSelectionType.ByText ? option.Text : option.GetAttribute("value");
                parentWebBrowser.ExecuteScript(selectionType == WebDropdownSelectionType.ByText ? JavaScripts.SetDropdownByText : JavaScripts.SetDropdownByValue, webElement, text);
                // The click follows the script so the page also receives the option's click
                // events.
                option.Click();
            }

            // Returns the selected text or value; on the script-only path this is the input as
            // given.
            return text;
        }
    }
}

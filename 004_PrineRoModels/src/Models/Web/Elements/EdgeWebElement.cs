using System.Windows;
using PrineRo.Common;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Constants;
using PrineRo.Common.Exceptions;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global;
using Newtonsoft.Json;
using OpenQA.Selenium;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Support.Extensions;
using OpenQA.Selenium.Support.Events;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Edge wrapper that only changes left click.
    /// </summary>
    class EdgeWebElement : BaseWebElementWrapper<IWebInspectorBrowser>
    {
        public EdgeWebElement(IWebElement sourceWebElement, IWebInspectorBrowser parentWebBrowser) :
            base(sourceWebElement, parentWebBrowser)
        {
        }

        protected override void MouseLeftClick(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            // The element is scrolled into view first, so the plain Selenium click has a visible
            // target.
            ScrollToMe(parentWebBrowser, webElement);
            webElement.Click();
        }
    }
}

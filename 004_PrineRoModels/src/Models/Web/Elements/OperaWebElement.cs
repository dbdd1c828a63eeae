using System;
using System.Drawing;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Constants;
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
    /// Opera wrapper that only changes how the element position is read; everything else comes from
    /// the base wrapper.
    /// </summary>
    class OperaWebElement : BaseWebElementWrapper<IWebInspectorBrowser>
    {
        public OperaWebElement(IWebElement sourceWebElement, IWebInspectorBrowser parentWebBrowser) :
            base(sourceWebElement, parentWebBrowser)
        {
        }

        protected override System.Windows.Point GetPosition(IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            // Any failure reading the on-screen location falls back to the page location, so a
            // position is always returned unless that also throws.
            try
            {
                if (webElement is RemoteWebElement)
                {
                    System.Drawing.Point myPoint = (webElement as RemoteWebElement).LocationOnScreenOnceScrolledIntoView;
                    return myPoint.ToPoint();
                }
                return webElement.Location.ToPoint();
            }
            catch (Exception)
            {
                return webElement.Location.ToPoint();
            }
        }
    }
}

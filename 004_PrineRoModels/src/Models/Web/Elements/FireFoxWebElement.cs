using PrineRo.Common.Abstractions;
using OpenQA.Selenium;
using System;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Firefox wrapper that only changes how the pointer is moved to the element.
    /// </summary>
    class FireFoxWebElement :BaseWebElementWrapper<IWebInspectorBrowser>
    {
        public FireFoxWebElement(IWebElement sourceWebElement, IWebInspectorBrowser parentWebBrowser) :
            base(sourceWebElement, parentWebBrowser)
        {
        }

        protected override void MoveToMe( IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            try
            {
                base.MoveToMe(parentWebBrowser, webElement);
            }
            catch (Exception)
            {
                // Any failure in the base move falls back to a script scroll, so the element is
                // brought into view without a pointer move.
                parentWebBrowser.ExecuteScript("arguments[0].scrollIntoView();", webElement);
            }
         }
    }
}

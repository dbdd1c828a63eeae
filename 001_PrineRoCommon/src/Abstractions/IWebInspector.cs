using System.Diagnostics;
using OpenQA.Selenium;

namespace PrineRo.Common.Abstractions
{
    /// <summary>
    /// Extends a browser with a liveness check that reports the inspector itself rather than the
    /// browser, plus shadow-root lookup.
    /// </summary>
    public interface IWebInspector : IWebInspectorBrowser
    {
        ProcessWindowStyle BrowserWindowStyle { get; }

        /// <summary>
        /// Checks that the web inspector is alive no depends of browser status
        /// </summary>
        /// <returns></returns>
        bool IsAlive();

        /// <summary>
        /// Determine shadow root element, by sending a script, starts a trusted process for Internet Explorer 11
        /// </summary>
        IWebElement FindShadowRootElement(IWebElement element);
    }
}

using System;
using System.Drawing;

using OpenQA.Selenium;
using OpenQA.Selenium.Remote;

using PrineRo.Common.Abstractions;
using PrineRo.Common.Global.Web;

using PrineRo.Models.Models.Web.Constants;
using PrineRo.Models.Abstractions;
using PrineRo.Models.Models.Web.Locator;

namespace PrineRo.Models.Helpers.Web.Remote
{
    public static class RemoteWebInspectorHelper
    {
        /// <exception cref="NotSupportedException">Thrown when not supported by the driver</exception>
        public static void ApplyWindowStyle(IWebDriver driver, IPlatform platform, IRemoteSeleniumEnvironment environment, BrowserAttributes attributes)
        {
            // A null platform, mobile sessions and Safari return without changing the window.
            if (environment.Platform == null || environment.Platform.IsMobile || environment.BrowserType == BrowserType.Safari)
            {
                return;
            }

            try
            {
                // Linux nodes get the exact configured resolution at the top-left corner rather
                // than a maximise.
                if (environment?.Platform != null && environment.Platform.PlatformType == SeleniumGridPlatformType.Linux)
                {
                    driver.Manage().Window.Position = new Point(0, 0);
                    driver.Manage().Window.Size = new Size(environment.Resolution.Width, environment.Resolution.Height);
                }
                else
                {
                    driver.Manage().Window.Maximize();
                }
            }
            catch (Exception maximizeException)
            {
                try
                {
                    // Fallback order: set position and size directly, then resize by script if
                    // that also throws.
                    try
                    {
                        driver.Manage().Window.Position = new Point(0, 0);
                        driver.Manage().Window.Size = new Size(environment.Resolution.Width, environment.Resolution.Height);
                    }
                    catch (Exception)
                    {
                        ((IJavaScriptExecutor)driver).ExecuteScript($"window.resizeTo({environment.Resolution.Width}, {environment.Resolution.Height});");
                    }
                }
                catch (Exception exception)
                {
                    // Reached only when the fallback fails as well: the script error, or a failed
                    // cast if the driver cannot run scripts. The first failure's message and stack
                    // trace go into the text and the last failure becomes the inner exception.
                    throw new NotSupportedException($"Maximize browser exception {maximizeException.Message}{maximizeException.StackTrace}", exception);
                }
            }
        }
    }
}

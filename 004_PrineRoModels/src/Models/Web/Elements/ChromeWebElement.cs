using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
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
using Point = System.Windows.Point;
using Size = System.Drawing.Size;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Chrome wrapper that rescales screenshots, client rects and element info when a mobile device
    /// is emulated.
    /// </summary>
    class ChromeWebElement : BaseWebElementWrapper<IWebInspectorBrowser>
    {
        public ChromeWebElement(IWebElement sourceWebElement, IWebInspectorBrowser parentWebBrowser) :
            base(sourceWebElement, parentWebBrowser)
        {
        }

        protected override Bitmap GetScreenshot(IWebInspectorBrowser parentWebBrowser, Point position, Size size,
    int border, DPI dpi)
        {
            #region Chrome Mobile Emulation

            if (parentWebBrowser.Attributes.IsEmulatedDevice)
            {
                // Convert WEBView mouse simulated coordinates to DevTools device position and size
                double zoom = parentWebBrowser.Attributes.EmulatedDevice.DeviceType ==
                    DeviceType.Notebook
                    ? 1
                    : (double)parentWebBrowser.Attributes.EmulatedDevice.Width / (double)
                        parentWebBrowser.ExecuteJavaScript("return window.visualViewport.width").ToLong();

                double pixelRatio = parentWebBrowser.Attributes.EmulatedDevice.PixelRatio;

                // Position is scaled by pixel ratio only, while size also takes the zoom, e.g.
                // width 100 at zoom 0.5 and ratio 2 becomes 100.
                Point devToolsPosition = new Point(position.X * pixelRatio, position.Y * pixelRatio);
                Size devToolsSize = new Size((int)(size.Width * zoom * pixelRatio), (int)(size.Height * zoom * pixelRatio));

                // DPI.Default is passed because the pixel ratio has already been applied to
                // position and size.
                return base.GetScreenshot(parentWebBrowser, devToolsPosition, devToolsSize, border, DPI.Default);
            }

            #endregion Chrome Mobile Emulation

            return base.GetScreenshot(parentWebBrowser, position, size, border, dpi);
        }

        protected override Dictionary<string, object> GetWebElementClientRect(
            IWebInspectorBrowser parentWebBrowser, IWebElement webElement)
        {
            #region Chrome Mobile Emulation

            // Passing the device width as arguments[1] makes the script scale every rect field by
            // width / visualViewport.width; without it the raw rect is returned.
            if (parentWebBrowser.Attributes.IsEmulatedDevice && parentWebBrowser.Attributes.EmulatedDevice.DeviceType != DeviceType.Notebook)
                return parentWebBrowser.ExecuteScript(
                    "if (arguments[1] === undefined) {" +
                    $"return arguments[0].getBoundingClientRect(); }} var scale = arguments[1] / window.visualViewport.width; " +
                    "rect = arguments[0].getBoundingClientRect(); " +
                    "var scaledRect = rect === undefined " +
                    "? undefined : {top: rect.top*scale,right: rect.right*scale,bottom: rect.bottom*scale,left: rect.left*scale,width: rect.width*scale,height: rect.height*scale,x: rect.x*scale,y: rect.y*scale}; " +
                    "return scaledRect;", webElement, parentWebBrowser.Attributes.EmulatedDevice.Width
                ) as Dictionary<string, object>;

            #endregion Chrome Mobile Emulation

            // Non-emulated and notebook cases omit arguments[1], so the script takes the unscaled
            // branch.
            return parentWebBrowser.ExecuteScript(
                "if (arguments[1] === undefined) {" +
                $"return arguments[0].getBoundingClientRect(); }} var scale = arguments[1] / window.visualViewport.width; " +
                "rect = arguments[0].getBoundingClientRect(); " +
                "var scaledRect = rect === undefined " +
                "? undefined : {top: rect.top*scale,right: rect.right*scale,bottom: rect.bottom*scale,left: rect.left*scale,width: rect.width*scale,height: rect.height*scale,x: rect.x*scale,y: rect.y*scale}; " +
                "return scaledRect;", webElement
            ) as Dictionary<string, object>;
        }

        protected override Dictionary<string, object> GetElementInfo(IWebInspectorBrowser parentWebBrowser,
            IWebElement webElement)
        {
            #region Chrome Mobile Emulation

            if (parentWebBrowser.Attributes.IsEmulatedDevice &&
                parentWebBrowser.Attributes.EmulatedDevice.DeviceType != DeviceType.Notebook)
            {
                // The extra width argument asks the shared script for emulated scaling, matching
                // the client rect path.
                return parentWebBrowser.ExecuteScript(JavaScripts.GetElementInfo,
                    webElement, parentWebBrowser.Attributes.EmulatedDevice.Width
                ) as Dictionary<string, object>;
            }

            #endregion Chrome Mobile Emulation

            return parentWebBrowser.ExecuteScript(JavaScripts.GetElementInfo,
                    webElement
                ) as Dictionary<string, object>;
        }
    }
}

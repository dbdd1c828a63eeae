using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using OpenQA.Selenium.Support.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using PrineRo.Common;
using PrineRo.Common.Abstractions;
using PrineRo.Common.BusinessEntites;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global;
using PrineRo.Common.Global.Logging;
using PrineRo.Common.Global.Web;
using PrineRo.Common.Helpers;
using PrineRo.Common.Helpers.Web;
using PrineRo.Models.Models.Web.XPath;
using Newtonsoft.Json;
using Size = System.Drawing.Size;
using Point = System.Windows.Point;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Base wrapper around one Selenium element that may sit inside nested frames. Parents lists
    /// the enclosing frame elements from the outermost inward. Most public members run through
    /// OnContext, which switches into those frames first and returns to the top document
    /// afterwards.
    /// </summary>
    internal abstract class BaseWebElementWrapper<TBrowser> : WebElementInfo, IWebInspectorElement where TBrowser : IWebInspectorBrowser
    {
        protected static readonly ILog Logger = AppLogger.GetForCurrentClass();
        private string[] imageAttributeNames = { "src", "srcset" };
        private TBrowser _parentWebBrowser;

        public IWebElement SourceWebElement { get; }

        public IReadOnlyList<IWebElement> Childs { get; set; }

        public IReadOnlyCollection<IWebInspectorElement> Parents { get; set; }

        /// <summary>
        /// Hash comes from the wrapped element's hash code and is null when there is no element.
        /// This constructor leaves Parents null, and OnContext treats that the same as having no
        /// frames.
        /// </summary>
        protected BaseWebElementWrapper(IWebElement sourceWebElement, TBrowser parentWebBrowser)
        {
            SourceWebElement = sourceWebElement;
            _parentWebBrowser = parentWebBrowser;
            Browser = _parentWebBrowser;
            Hash = SourceWebElement?.GetHashCode();
        }

        protected BaseWebElementWrapper(IWebElement sourceWebElement, TBrowser parentWebBrowser,
            IReadOnlyCollection<IWebInspectorElement> parents) :
            this(sourceWebElement, parentWebBrowser)
        {
            Parents = parents ?? new List<IWebInspectorElement>();
        }

        public Dictionary<string, string> GetCSS(Dictionary<string, string> attributes)
        {
            return WebElementHelper.GetCSS(attributes);
        }

        public void RefreshInfo()
        {
            RefreshInfo(_parentWebBrowser, SourceWebElement);
        }

        public bool CheckIsDropDown()
        {
            return OnContext(() =>
            {
                return CheckIsDropDown(SourceWebElement);
            });
        }

        public IWebElement GetSelectedOption()
        {
            return OnContext(() =>
            {
                return GetDropDownSelectedOption(SourceWebElement);
            });
        }

        public IReadOnlyCollection<IWebElement> GetOptions()
        {
            return OnContext(() =>
            {
                return GetDropDownOptions(SourceWebElement);
            });
        }

        public string SelectDropDownOption(WebDropdownSelectionType selectionType, WebTextFilterEnum filterMethod, string value)
        {
            return OnContext(() =>
            {
                return SelectDropDownOption(_parentWebBrowser, SourceWebElement, selectionType, filterMethod, value);
            });
        }

        public void ScrollToMe()
        {
            OnContext(() =>
            {
                ScrollToMe(_parentWebBrowser, SourceWebElement);
                Position = GetPosition(_parentWebBrowser, SourceWebElement);
            });
        }

        public bool ScrollUp()
        {
            return OnContext(() =>
            {
                // The script's result is cast to bool directly, so a non-boolean result throws.
                return (bool)_parentWebBrowser.ExecuteScript(JavaScripts.ElementScrollUp, SourceWebElement);
            });
        }

        public bool ScrollDown()
        {
            return OnContext(() =>
            {
                return (bool)_parentWebBrowser.ExecuteScript(JavaScripts.ElementScrollDown, SourceWebElement);
            });
        }

        public string ValidateWebElementImage(TimeSpan? timeout)
        {
            return OnContext(() =>
            {
                var webElementTagName = GetTagName(SourceWebElement, timeout);

                if (!string.IsNullOrEmpty(webElementTagName) && webElementTagName.ToLower().Equals("img"))
                {
                    var paths = GetPathImages();
                    var errors = "";
                    const uint expectedSize = 5;

                    // Because of the comma split, a data URI arrives as a header item that
                    // contains "base64" and a payload item that does not. Only the payload items
                    // are decoded. A payload of 5 bytes or fewer, or one that cannot be decoded,
                    // is reported as an error.
                    if (paths.Any(c => c.ToLower().Contains("base64")))
                    {
                        foreach (var item in paths)
                        {
                            try
                            {
                                if (!item.ToLower().Contains("base64") && Convert.FromBase64String(item).Length <= expectedSize)
                                {
                                    // Failing items are joined with " ,", for example "a.png
                                    // ,b.png".
                                    errors += (errors.IsNullOrWhiteSpace() ? "" : " ,") + item;
                                }
                            }
                            catch (Exception)
                            {
                                errors += (errors.IsNullOrWhiteSpace() ? "" : " ,") + item;
                            }
                        }
                    }
                    else
                    {
                        // For URLs, at most expectedSize bytes are fetched. The check passes only
                        // when exactly that many come back, so a download that fails or returns
                        // fewer than 5 bytes is listed. A null timeout is passed as TimeSpan.Zero.
                        foreach (var path in paths)
                        {
                            if (!CheckFileDownload(path, timeout ?? TimeSpan.Zero, expectedSize))
                                errors += (errors.IsNullOrWhiteSpace() ? "" : " ,") + path;
                        }
                    }

                    if (errors.NotIsNullOrWhiteSpace())
                    {
                        var textError = string.IsNullOrEmpty(errors) ? "" : $"'{errors}' ";
                        return $"The image source {textError}could not be validated or found";
                    }
                }

                return null;
            });
        }

        public void Clear()
        {
            OnContext(() => SourceWebElement?.Clear());
        }

        public void SendKeys(string keys)
        {
            OnContext(() => { SendKeys(_parentWebBrowser, SourceWebElement, keys); });
        }

        public void UploadFile(string fileName)
        {
            OnContext(() => { UploadFile(SourceWebElement, fileName); });
        }

        protected virtual void UploadFile(IWebElement webElement, string fullFileName)
        {
            webElement.SendKeys(fullFileName);
        }

        public string GetAttribute(string attributeName)
        {
            return OnContext(() =>
            {
                return GetAttribute(SourceWebElement, attributeName);
            });
        }

        public Dictionary<string, string> GetAttributes(bool toLowerCase = true)
        {
            return OnContext(() =>
            {
                return GetAttributes(_parentWebBrowser, SourceWebElement, toLowerCase);
            });
        }

        public void DragTo(IWebInspectorElement toWebElement)
        {
            OnContext(() =>
            {
                DragDropToWebElement(_parentWebBrowser, SourceWebElement, toWebElement.SourceWebElement);
            });
        }

        public bool GetIsFrame(TimeSpan? timeout = null)
        {
            // The TagName cached by RefreshInfo is used when present. Only otherwise is the tag
            // read from the driver inside the frame context.
            return string.IsNullOrEmpty(TagName) ? OnContext(() => { return StringHelper.IsFrameOrObjectTagName(GetTagName(SourceWebElement, timeout)); }) : StringHelper.IsFrameOrObjectTagName(TagName);
        }

        public bool SwitchToMe()
        {
            return SwitchToMe(_parentWebBrowser, SourceWebElement);
        }

        public IReadOnlyCollection<IWebElement> FindElements(XPathItem xPath, TimeSpan? timeout = null)
        {
            // This is evaluated before entering OnContext because GetIsFrame may open its own
            // OnContext. That nested call's finally would reset to the top document partway
            // through this call.
            var isFrame = GetIsFrame(timeout);

            return OnContext(() =>
            {
                if (isFrame)
                {
                    try
                    {
                        // Inside the frame, the Outside XPath is run against the frame's document.
                        // The finally steps back out by exactly one frame level.
                        SwitchToMe(_parentWebBrowser, SourceWebElement);
                        return (Browser as IWebInspectorBrowser)?.FindElementsByXPath(xPath.Outside);
                    }
                    finally
                    {
                        _parentWebBrowser?.SwitchToParentFrame();
                    }
                }

                var shadowRoot = SourceWebElement.FindShadowRootElement(_parentWebBrowser);

                if (shadowRoot != null)
                {
                    // Shadow-root searches start from the root's first child, using the XPath
                    // rewritten for shadow-root children.
                    return shadowRoot.FindElement(By.CssSelector(":first-child"))?.FindElements(By.XPath(xPath.Inside.ToXPathShadowRootChild()));
                }

                return SourceWebElement.FindElementsByXPath(_parentWebBrowser, xPath.Inside);
            });
        }

        public string GetText()
        {
            return OnContext(() =>
            {
                return SourceWebElement.Text;
            });
        }

        public void WaitUntilWebElementIsClickable(TimeSpan timeout)
        {
            OnContext(() => { WaitUntilClickable(_parentWebBrowser, SourceWebElement, timeout); });
        }

        public void MouseLeftClick()
        {
            OnContext(() => { MouseLeftClick(_parentWebBrowser, SourceWebElement); });
        }

        public void MouseDoubleLeftClick()
        {
            OnContext(() => { MouseDoubleLeftClick(_parentWebBrowser, SourceWebElement); });
        }

        public void MouseRightClick()
        {
            OnContext(() => { MouseRightClick(_parentWebBrowser, SourceWebElement); });
        }

        public void MouseDoubleRightClick()
        {
            OnContext(() => { MouseDoubleRightClick(_parentWebBrowser, SourceWebElement); });
        }

        /// <summary>
        /// Pass true only when the driver is already in this element's frame. Otherwise OnContext's
        /// final reset would move it back to the top document.
        /// </summary>
        public Point GetPosition(bool withoutSwitchInContext = false)
        {
            return !withoutSwitchInContext ? OnContext(() =>
            {
                return GetPosition(_parentWebBrowser, SourceWebElement);
            }) :
            GetPosition(_parentWebBrowser, SourceWebElement);
        }

        public string GetXPath(bool withoutSwitchInContext = false)
        {
            return !withoutSwitchInContext ? OnContext(() =>
                     {
                         return GetXPath(_parentWebBrowser, SourceWebElement);
                     }) :
                     GetXPath(_parentWebBrowser, SourceWebElement);
        }

        public Bitmap GetScreenshot(IReadOnlyCollection<IWebElement> parents, int border, DPI dpi)
        {
            return GetScreenshot(_parentWebBrowser, SourceWebElement, parents, border, dpi);
        }

        public IWebElement GetParent()
        {
            return OnContext(() =>
            {
                return GetParent(SourceWebElement);
            });
        }

        public IReadOnlyList<IWebElement> GetValuableChilds()
        {
            return OnContext(() =>
            {
                return GetValuableChilds(SourceWebElement);
            });
        }

        public IReadOnlyCollection<IWebElement> FindElementsByXPath(string xPath)
        {
            return OnContext(() =>
            {
                return FindElementsByXPath(SourceWebElement, xPath);
            });
        }

        protected virtual string GetAttribute(IWebElement webElement, string attributeName)
        {
            return webElement?.GetAttribute(attributeName);
        }

        protected virtual string GetTagName(IWebElement webElement, TimeSpan? timeout)
        {
            return webElement?.WaitUntilPropertyIsAvailable(c => c?.TagName, timeout);
        }

        protected virtual Dictionary<string, object> GetElementInfo(TBrowser parentWebBrowser, IWebElement webElement)
        {
            return parentWebBrowser.ExecuteScript(JavaScripts.GetElementInfo, webElement) as Dictionary<string, object>;
        }

        protected virtual void RefreshInfo(TBrowser parentWebBrowser, IWebElement webElement)
        {
            double x = 0, y = 0;

            try
            {
                if (Parents != null)
                {
                    // Calculate parent's position integrally, if it absent use origin position
                    foreach (var item in Parents)
                    {
                        var parentPosition = item.GetPosition(true);

                        x += parentPosition.X;
                        y += parentPosition.Y;

                        item.SwitchToMe();
                    }
                }

                var info = GetElementInfo(parentWebBrowser, webElement);

                // When the script returns no dictionary, none of the cached properties are
                // updated. The finally block still restores the top document.
                if (info == null)
                {
                    return;
                }

                var position = new Point(ConversionHelper.ConvertValue<int>(GetValue(info, "elementPositionX") ?? 0), ConversionHelper.ConvertValue<int>(GetValue(info, "elementPositionY") ?? 0));

                // A negative coordinate from the script leaves only the summed frame offset. For
                // example, a parent at (10,20) and an element at (5,5) give (15,25), while an
                // element at (-1,5) gives (10,20).
                Position = position.X > -1 && position.Y > -1 ? new Point(x + position.X, y + position.Y) : new Point(x, y);
                IsVisible = (bool)(GetValue(info, "elementIsVisible") ?? false);
                TagName = (GetValue(info, "elementTagName") ?? "").ToString();

                var defaultText = (GetValue(info, "elementText") ?? string.Empty).ToString();
                Text = GetText(TagName, webElement, defaultText);
                Size = new System.Windows.Size(ConversionHelper.ConvertValue<int>(GetValue(info, "elementSizeWidth") ?? 0), ConversionHelper.ConvertValue<int>(GetValue(info, "elementSizeHeight") ?? 0));

                var attributes = GetValue(info, "elementAttributes") ?? (object)0;
                Attributes = JavaScripts.GetAttributes(attributes, false);

                CSS = WebElementHelper.GetCSS(Attributes);
                PositionOnBrowser = new Point(Position.X, Position.Y);
                IsClickable = CheckIsClickable();
            }
            finally
            {
                // Return to the origin position in the main window
                if (Parents?.Any() == true)
                {
                    _parentWebBrowser?.SwitchToDefaultContent();
                }
            }
        }

        private static object GetValue(IReadOnlyDictionary<string, object> info, string key)
        {
            // A missing key gives null, so each caller supplies its own default value.
            return !info.ContainsKey(key) ? null : info[key];
        }

        private string GetText(string tagName, IWebElement webElement, string defaultText)
        {
            var text = "";

            if (!string.IsNullOrEmpty(tagName))
            {
                // For a select element, the selected option's text takes precedence. The script's
                // elementText is used when that text is empty or the lookup throws.
                if ("select".Equals(tagName?.ToLower()))
                {
                    var selectElement = new SelectElement(webElement);
                    try
                    {
                        text =
                            selectElement.SelectedOption
                                ?.Text;
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, "Couldn't get SelectedOption");
                    }
                }
            }

            return !string.IsNullOrWhiteSpace(text) ? text : defaultText;
        }

        protected virtual bool CheckIsClickable()
        {
            // An element counts as clickable if it is visible or has any non-zero size or
            // position. The 0.001 tolerance guards against doubles that are only nearly zero.
            return IsVisible
                   || Math.Abs(Size.Height) > 0.001
                   || Math.Abs(Size.Width) > 0.001
                   || Math.Abs(Position.X) > 0.001
                   || Math.Abs(Position.Y) > 0.001;
        }

        protected virtual bool CheckFileDownload(string path, TimeSpan timeout, uint testLenght)
        {
            try
            {
                var data = HttpFileHelper.GetFileBytesFromUrlLocation(path, timeout, testLenght);

                return data.Count == testLenght;
            }
            catch (Exception e)
            {
                Logger.Error(e, "ValidateWebElementImage: Could not download image");
            }

            return false;
        }

        protected virtual List<string> GetPathImages()
        {
            return imageAttributeNames
                .SelectMany(GetPathImages)
                .ToList();
        }

        protected virtual IEnumerable<string> GetPathImages(string attributePathName)
        {
            try
            {
                var path = GetAttribute(SourceWebElement, attributePathName);

                if (path.NotIsNullOrWhiteSpace())
                {
                    // Both src and srcset are split on commas, and only the first space-separated
                    // token of each piece is kept. For example, "a.png 1x, b.png 2x" gives
                    // ["a.png", "b.png"]. A data URI such as "data:image/png;base64,AAAA" splits
                    // into "data:image/png;base64" and the payload "AAAA".
                    var values = path
                        .Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(c => c.Split(new string[] { " ", }, StringSplitOptions.RemoveEmptyEntries)[0])
                        .ToList();
                    return NormalizePathImages(values);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, $"ValidateWebElementImage: Could get image link by '{attributePathName}' attribute");
            }

            return new List<string>();
        }

        protected virtual IEnumerable<string> NormalizePathImages(List<string> paths)
        {
            // When any item is a data URI, none of the items go through absolute-URL resolution,
            // because the payload pieces are not paths.
            return paths.Any(c => c.Contains("base64")) ? paths : paths.Select(NormalizePathImage);
        }

        protected virtual string NormalizePathImage(string path)
        {
            var absolutePath = _parentWebBrowser.ExecuteScript(JavaScripts.GetImageAbsoluteByRelativePath, path);

            return absolutePath?.ToString();
        }

        protected virtual Dictionary<string, string> GetAttributes(TBrowser parentWebBrowser, IWebElement webElement, bool toLowerCase = true)
        {
            var obj = parentWebBrowser.ExecuteScript(JavaScripts.GetAttributesJs, webElement);
            return JavaScripts.GetAttributes(obj, toLowerCase);
        }

        protected virtual Point GetPosition(TBrowser parentWebBrowser, IWebElement webElement)
        {
            var clientRect = GetWebElementClientRect(parentWebBrowser, webElement);

            if (clientRect == null)
            {
                return new Point(0, 0);
            }

            var point = new Point(ConversionHelper.ConvertValue<int>(clientRect["left"]), ConversionHelper.ConvertValue<int>(clientRect["top"]));

            return point;
        }

        protected virtual void WaitUntilClickable(TBrowser parentWebBrowser, IWebElement webElement, TimeSpan timeout)
        {
            parentWebBrowser.GetDriverWait(timeout)
                .Until(ExpectedConditions.ElementToBeClickable(webElement));
        }

        protected virtual void ScrollToMe(TBrowser parentWebBrowser, IWebElement webElement)
        {
            try
            {

                if (parentWebBrowser == null)
                {
                    return;
                }

                var point = GetPosition(parentWebBrowser, webElement);

                var midPositionY = (int)Math.Ceiling(point.Y);
                var midPositionX = (int)Math.Ceiling(point.X);

                var halfScreenY = parentWebBrowser.WindowSize.Height / 2;
                var halfScreenX = parentWebBrowser.WindowSize.Width / 2;

                // The offset is the element's viewport position minus half the window size.
                // Scrolling by that amount brings the element's top-left corner toward the middle.
                // For example, with top 900 and a window height of 768, the page scrolls down by
                // 900 - 384 = 516. A zero offset scrolls nothing on that axis.
                var ofsY = midPositionY - halfScreenY;
                var ofsX = midPositionX - halfScreenX;

                if (ofsY > 0)
                {
                    parentWebBrowser.ScrollDown((uint)ofsY);
                }
                else if (ofsY < 0)
                {
                    parentWebBrowser.ScrollUp((uint)Math.Abs(ofsY));
                }

                if (ofsX > 0)
                {
                    parentWebBrowser.ScrollRight((uint)ofsX);
                }
                else if (ofsX < 0)
                {
                    parentWebBrowser.ScrollLeft((uint)Math.Abs(ofsX));
                }

                MoveToMe(parentWebBrowser, webElement);
            }
            catch (FormatException)
            {
                // Ignore the error. Scroll is a behaviour to hide elements of mail window. The issue may appear when use mouse during a scenario's execution.
            }
            catch (WebDriverException)
            {
                // Ignore the error. Scroll is a behaviour to hide elements of mail window. The issue may appear when use mouse during a scenario's execution.
            }
            catch (InvalidOperationException)
            {
                // Ignore the error. Most often it appears when there are multiple file inputs.
            }
        }

        protected virtual void ScrollToMe(TBrowser parentWebBrowser, IWebElement webElement, IReadOnlyCollection<IWebElement> frames)
        {
            var switched = false;

            try
            {
                // Each frame is scrolled into view and entered in turn. If a switch fails, the
                // walk stops and the finally resets to the top document.
                foreach (var item in frames)
                {
                    ScrollToMe(parentWebBrowser, item);

                    if (!SwitchToMe(parentWebBrowser, item))
                    {
                        switched = true;
                        return;
                    }
                }

                ScrollToMe(parentWebBrowser, webElement);

                // The driver steps out once per frame entered, which returns it to the context it
                // started in. The top-document reset happens only if a step out fails.
                for (var i = 0; i < frames.Count; i++)
                {
                    try
                    {
                        parentWebBrowser.SwitchToParentFrame();
                    }
                    catch (InvalidOperationException)
                    {
                        switched = true;
                        return;
                    }
                }
            }
            finally
            {
                if (switched)
                {
                    parentWebBrowser.SwitchToDefaultContent();
                }
            }
        }

        protected virtual void MoveToMe(TBrowser parentWebBrowser, IWebElement webElement)
        {
            parentWebBrowser.GetDriverActions().MoveToElement(webElement).Perform();
        }

        protected virtual IWebElement GetParent(IWebElement webElement)
        {
            try
            {
                // ".." selects the parent. When nothing matches, null is returned instead of an
                // exception.
                return webElement.FindElement(By.XPath(".."));
            }
            // The element to be located does not exist, the exception will be thrown
            catch (NoSuchElementException)
            {
                // Ignore the error. The element to be located does not exist, and we throw null response.
                return null;
            }
        }

        protected virtual IReadOnlyList<IWebElement> GetValuableChilds(IWebElement webElement)
        {
            return GetChilds(webElement).Where(WebElementExtesions.IsValuable).ToList();
        }

        protected virtual IReadOnlyList<IWebElement> GetChilds(IWebElement webElement)
        {
            try
            {
                var shadowRoot = webElement.FindShadowRootElement(_parentWebBrowser);

                // Inside a shadow root, the first child plus its following siblings make up all of
                // the root's top-level elements. A stale element or a failed lookup gives an empty
                // list.
                return shadowRoot != null ? shadowRoot.FindElement(By.CssSelector(":first-child")).FindElements(By.XPath($"(self::*|following-sibling::*)")) : webElement.FindElements(By.XPath("*"));
            }
            catch (StaleElementReferenceException) // If element is not valid
            {
                return new List<IWebElement>();
            }
            catch (NoSuchElementException) // If the selector didn't find any elements, or it found the element itself
            {
                return new List<IWebElement>();
            }
        }

        protected virtual IReadOnlyCollection<IWebElement> FindElementsByXPath(IWebElement webElement, string xpath)
        {
            var shadowRoot = webElement.FindShadowRootElement(_parentWebBrowser);

            return shadowRoot != null ? shadowRoot.FindElement(By.CssSelector(":first-child")).FindElements(By.XPath(xpath.ToXPathShadowRootChild())) : webElement.FindElements(By.XPath(xpath));
        }

        /// <summary>
        /// Returns false instead of throwing when the frame switch raises
        /// InvalidOperationException.
        /// </summary>
        protected virtual bool SwitchToMe(TBrowser parentWebBrowser, IWebElement webElement)
        {
            try
            {
                parentWebBrowser.SwitchToFrame(webElement);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        protected virtual void SendKeys(TBrowser parentWebBrowser, IWebElement webElement, string keys)
        {
            // A null browser or element makes this a no-op rather than an error.
            if (parentWebBrowser == null || webElement == null)
            {
                return;
            }

            try
            {
                webElement.SendKeys(keys);
            }
            catch (Exception)
            {
                try
                {
                    // Fallback chain: first the element itself, then the focused element inside
                    // its own frame context, then keys sent at browser level. Exceptions from the
                    // final step are not caught.
                    var element = parentWebBrowser.GetActiveElement();
                    OnContext(element, () => element.SourceWebElement.SendKeys(keys));
                }
                catch (Exception)
                {
                    parentWebBrowser.SendKeys(keys);
                }
            }
        }

        protected virtual string GetXPath(TBrowser parentWebBrowser, IWebElement webElement)
        {
            var path = webElement.WaitUntilPropertyIsAvailable(c => parentWebBrowser.ExecuteScript(JavaScripts.GetXPathFromWebElement, c))?.ToString();
            if (path.IsNullOrWhiteSpace())
            {
                return string.Empty;
            }

            // The generating script can prefix the path with this step. For example,
            // "/undefined[1]/html[1]/body[1]" becomes "/html[1]/body[1]". An empty or whitespace
            // result returns an empty string.
            const string unusfullXpathStart = "/undefined[1]";
            if (path.StartsWith(unusfullXpathStart, StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(unusfullXpathStart.Length);
            }

            return path;
        }

        protected virtual Bitmap GetScreenshot(TBrowser parentWebBrowser, IWebElement webElement,
            IReadOnlyCollection<IWebElement> parents, int border = 0, DPI dpi = null)
        {
            Point? position = null;
            Size? size = null;

            try
            {
                // Each parent frame's position plus its padding is summed before the driver
                // switches into that frame. The element's own position is added on top, giving its
                // location in the whole-window screenshot.
                if (parents.Any())
                {
                    foreach (var parent in parents)
                    {
                        MoveToMe(parentWebBrowser, parent);

                        var parentPosition = GetPosition(parentWebBrowser, parent);
                        var paddingParent = parent.GetPadding();
                        var clearPointParent = new Point(parentPosition.X + paddingParent.X, parentPosition.Y + paddingParent.Y);

                        position = position != null ? new Point(position.Value.X + clearPointParent.X, position.Value.Y + clearPointParent.Y) : clearPointParent;

                        SwitchToMe(parentWebBrowser, parent);
                    }
                }

                size = webElement.Size;
                MoveToMe(parentWebBrowser, webElement);

                var elementPosition = GetPosition(parentWebBrowser, webElement);

                position = position != null ? new Point(position.Value.X + elementPosition.X, position.Value.Y + elementPosition.Y) : elementPosition;
            }
            finally
            {
                // The driver is always reset to the top document here, even when there are no
                // parents. Any frame context the caller had is therefore lost.
                parentWebBrowser.SwitchToDefaultContent();
            }

            return GetScreenshot(parentWebBrowser, position.Value, size.Value, border, dpi);
        }

        protected virtual bool IsImageVisible(TBrowser parentWebBrowser, IWebElement webElement)
        {
            return (bool)parentWebBrowser.ExecuteScript(JavaScripts.CheckImageVisible, webElement);
        }

        protected virtual void DragDropToWebElement(TBrowser parentWebBrowser, IWebElement fromWebElement, IWebElement toWebElement)
        {
            var driverActions = parentWebBrowser.GetDriverActions();
            // The starting location is kept so that the driver can detect a drag that completed
            // without an exception but did not move anything.
            var oldFromLocation = fromWebElement.Location;

            try
            {
                parentWebBrowser.GetDriverActions().DragAndDrop(fromWebElement, toWebElement).Build().Perform();

            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Couldn't drag and drop web element. An attempt was made to move an item using js");

                parentWebBrowser.ExecuteScript(JavaScripts.DragDropWebElement, fromWebElement, toWebElement);
                return;
            }

            try
            {
                var fromLocation = fromWebElement.Location;

                // Sometimes default algodeloritm don't work
                if (fromLocation.X == oldFromLocation.X && fromLocation.Y == oldFromLocation.Y)
                {
                    driverActions.ClickAndHold(fromWebElement).Build().Perform();
                    driverActions.MoveToElement(toWebElement).Build().Perform();
                    driverActions.Release(toWebElement).Build().Perform();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Couldn't drag and drop web element. An attempt was made to move an item using js");

                parentWebBrowser.ExecuteScript(JavaScripts.DragDropWebElement, fromWebElement, toWebElement);
                return;
            }

            var newFromLocation = fromWebElement.Location;

            if (newFromLocation.X == oldFromLocation.X && newFromLocation.Y == oldFromLocation.Y)
            {
                parentWebBrowser.ExecuteScript(JavaScripts.DragDropWebElement, fromWebElement, toWebElement);
            }
        }

        protected virtual void MouseLeftClick(TBrowser parentWebBrowser, IWebElement webElement)
        {
            ScrollToMe(parentWebBrowser, webElement);

            // Area elements are clicked through a script instead of the actions API. All click
            // variants scroll to the element first.
            if (StringHelper.IsAreaTagName(webElement.TagName))
            {
                parentWebBrowser.ExecuteScript(JavaScripts.LeftClickScript, webElement);
                return;
            }

            parentWebBrowser.GetDriverActions().Click(webElement).Build().Perform();
        }

        protected virtual void MouseDoubleLeftClick(TBrowser parentWebBrowser, IWebElement webElement)
        {
            ScrollToMe(parentWebBrowser, webElement);

            parentWebBrowser.GetDriverActions().DoubleClick(webElement).Build().Perform();
        }

        protected virtual void MouseRightClick(TBrowser parentWebBrowser, IWebElement webElement)
        {
            ScrollToMe(parentWebBrowser, webElement);

            parentWebBrowser.GetDriverActions().ContextClick(webElement).Build().Perform();
        }

        protected virtual void MouseDoubleRightClick(TBrowser parentWebBrowser, IWebElement webElement)
        {
            ScrollToMe(parentWebBrowser, webElement);

            // A double right-click is performed as two separate context clicks.
            parentWebBrowser.GetDriverActions().ContextClick(webElement).Build().Perform();
            parentWebBrowser.GetDriverActions().ContextClick(webElement).Build().Perform();
        }

        protected virtual IWebElement GetDropDownSelectedOption(IWebElement webElement)
        {
            var selectWebElement = new SelectElement(webElement);

            return selectWebElement.SelectedOption;
        }

        protected virtual IReadOnlyCollection<IWebElement> GetDropDownOptions(IWebElement webElement)
        {
            var selectWebElement = new SelectElement(webElement);
            var options = selectWebElement.Options;

            // Null options are passed through as null, not as an empty list.
            return options == null ? null : options.ToList();
        }

        protected virtual string SelectDropDownOption(IWebInspectorBrowser parentWebBrowser, IWebElement webElement, WebDropdownSelectionType selectionType, WebTextFilterEnum filterMethod, string value)
        {
            string result = value;

            // ByIndex, Exact and PatternMatching go through SelectElement. The other text filters
            // search for the first option by XPath relative to this element. They return the text
            // or value actually found, which can differ from the requested value.
            if (selectionType != WebDropdownSelectionType.ByIndex && filterMethod != WebTextFilterEnum.PatternMatching && filterMethod != WebTextFilterEnum.Exact)
            {
                var xPathHelper = new XPathHelper(true);

                var by = selectionType == WebDropdownSelectionType.ByText ? XPathHelper.By.Text : XPathHelper.By.Value;
                var method = filterMethod == WebTextFilterEnum.EndsWith
                                                ? "contains"
                                                : ((filterMethod == WebTextFilterEnum.StartsWith)
                                                                        ? "starts-with" : "contains");

                var xPath = "." + xPathHelper.GetXPath(new[] { value }, method, by) + (filterMethod == WebTextFilterEnum.EndsWith ? "" : "[1]");

                // The search runs from SourceWebElement rather than from the webElement parameter.
                var foundedChild = FindElementsByXPath(SourceWebElement, xPath).FirstOrDefault(c => filterMethod != WebTextFilterEnum.EndsWith || GetStringComparator(filterMethod)(value, (selectionType == WebDropdownSelectionType.ByText ? c.Text : c.GetAttribute("value")) ?? ""));

                if (foundedChild == null)
                {
                    throw new Exception("Could not found dropdown option");
                }

                result = selectionType == WebDropdownSelectionType.ByText ? foundedChild.Text : foundedChild.GetAttribute("value");

                foundedChild.Click();
            }
            else
            {
                var selectWebElement = new SelectElement(webElement);

                switch (selectionType)
                {
                    case WebDropdownSelectionType.ByValue:
                        selectWebElement.SelectByValue(value);
                        break;
                    case WebDropdownSelectionType.ByIndex:
                        // A non-numeric value makes int.Parse throw a FormatException.
                        selectWebElement.SelectByIndex(int.Parse(value));
                        break;
                    default:

                        // The false argument requests an exact text match rather than a partial
                        // one.
                        selectWebElement.SelectByText(value, false);
                        break;
                }
            }

            return result;
        }

        private Func<string, string, bool> GetStringComparator(WebTextFilterEnum filterMethod)
        {
            switch (filterMethod)
            {
                case WebTextFilterEnum.StartsWith:
                    return (v, o) => o.StartsWith(v, StringComparison.OrdinalIgnoreCase);
                case WebTextFilterEnum.EndsWith:
                    return (v, o) => o.EndsWith(v, StringComparison.OrdinalIgnoreCase);
                case WebTextFilterEnum.Contains:
                    return (v, o) => o.ContainsIgnoreCase(v);
                default:
                    return (v, o) => o.Equals(v, StringComparison.OrdinalIgnoreCase);

            }
        }

        protected virtual bool CheckIsDropDown(IWebElement webElement)
        {
            return TryGetDropDown(webElement, out _);
        }

        /// <summary>
        /// Any exception from SelectElement, such as a non-select tag, is read as "not a
        /// drop-down".
        /// </summary>
        protected virtual bool TryGetDropDown(IWebElement webElement, out SelectElement dropDownElement)
        {
            dropDownElement = null;

            try
            {
                dropDownElement = new SelectElement(webElement);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        protected virtual Dictionary<string, object> GetWebElementClientRect(TBrowser parentWebBrowser, IWebElement webElement)
        {
            // The element is passed as the only argument, so arguments[1] is undefined and the
            // unscaled getBoundingClientRect is returned. Its values are CSS pixels relative to
            // the viewport.
            var obj = parentWebBrowser.ExecuteScript("if (arguments[1] === undefined) {return arguments[0].getBoundingClientRect(); } var scale = arguments[1] / window.visualViewport.width; rect = arguments[0].getBoundingClientRect(); var scaledRect = rect === undefined ? undefined : {top: rect.top*scale,right: rect.right*scale,bottom: rect.bottom*scale,left: rect.left*scale,width: rect.width*scale,height: rect.height*scale,x: rect.x*scale,y: rect.y*scale}; return scaledRect;", webElement);
            return obj as Dictionary<string, object>;
        }

        protected virtual Bitmap GetScreenshot(TBrowser parentWebBrowser, Point position, Size size,
            int border, DPI dpi)
        {
            dpi = dpi ?? new DPI(96, 96);

            // Crop box, scaled by dpi/96 and clamped to the screenshot. For example, with position
            // X=100, border=5, width=200 and dpi.X=192, the result is x=(100-5)*2=190 and
            // width=(200+10)*2=420. The width is then cut to screenshot.Width-190 and is never
            // negative.
            using (var screenshot = ImageHelper.ByteArrayToBitmap(parentWebBrowser.GetScreenshot().AsByteArray))
            {
                var x = Math.Min(Math.Max((position.X - border) * (dpi.X / 96), 0), screenshot.Width);
                var y = Math.Min(Math.Max((position.Y - border) * (dpi.Y / 96), 0), screenshot.Height);
                var width = Math.Max(Math.Min((size.Width + (border * 2)) * (dpi.X / 96), screenshot.Width - x), 0);
                var height = Math.Max(Math.Min((size.Height + (border * 2)) * (dpi.Y / 96), screenshot.Height - y), 0);

                return ImageHelper.CaptureArea(screenshot, new CustomRectangle(x, y, width, height));
            }
        }

        #region Context

        private void OnContext(IWebInspectorElement element, Action action)
        {
            try
            {
                // The frames are entered in Parents order, outermost first. A failed switch is
                // ignored, and the action still runs in whatever frame was reached.
                element.Parents?.ForEach(c =>
                {
                    SwitchToMe(_parentWebBrowser, c.SourceWebElement);
                });

                action.Invoke();
            }
            finally
            {
                // Return to the origin position in the main window
                if (element.Parents?.Any() == true)
                {
                    _parentWebBrowser?.SwitchToDefaultContent();
                }
            }
        }

        private void OnContext(Action action)
        {
            try
            {
                // This is the same frame walk as the overload above, but it uses this element's
                // own Parents.
                Parents?.ForEach(c =>
                {
                    SwitchToMe(_parentWebBrowser, c.SourceWebElement);
                });

                action.Invoke();
            }
            finally
            {
                // Return to the origin position in the main window
                if (Parents?.Any() == true)
                {
                    _parentWebBrowser?.SwitchToDefaultContent();
                }
            }
        }

        /// <summary>
        /// Public, so callers can run their own driver work inside this element's frame context.
        /// The top-document reset happens only when Parents is non-empty.
        /// </summary>
        public T OnContext<T>(Func<T> func)
        {
            try
            {
                Parents?.ForEach(c =>
                {
                    SwitchToMe(_parentWebBrowser, c.SourceWebElement);
                });

                return func.Invoke();
            }
            finally
            {
                // Return to the origin position in the main window
                if (Parents?.Any() == true)
                {
                    _parentWebBrowser?.SwitchToDefaultContent();
                }
            }
        }

        #endregion
    }
}

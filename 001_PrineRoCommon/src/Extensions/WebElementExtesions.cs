using PrineRo.Common.Abstractions;
using PrineRo.Common.Global.Web;
using PrineRo.Common.Helpers;
using PrineRo.Models.Models.Web.XPath;
using OpenQA.Selenium;
using OpenQA.Selenium.Remote;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace PrineRo.Common.Extensions
{
    public static class WebElementExtesions
    {
        /// <summary>
        /// Any script result that is not an IWebElement becomes null through the as cast.
        /// </summary>
        public static IWebElement FindShadowRootElement(this IWebElement element, IWebInspectorBrowser parentBrowser)
            => parentBrowser.ExecuteScript(JavaScripts.GetShadowRoot, element) as IWebElement;

        public static IWebElement IsShadowRootElement(this IWebElement element, IWebInspectorBrowser parentBrowser)
            => parentBrowser.ExecuteScript(JavaScripts.GetShadowRoot, element) as IWebElement;

        /// <summary>
        /// A missing element gives an empty string. StaleElementReferenceException is not caught
        /// here.
        /// </summary>
        public static string GetTitle(this IWebElement element)
        {
            try
            {
                return element.TagName;
            }
            catch (NoSuchElementException)
            {
                ////ignore
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the first non-blank value in the order id, name, class, alt, src, then the
        /// element text. A missing or stale element gives an empty string.
        /// </summary>
        public static string GetIdentifier(this IWebElement element)
        {
            try
            {
                string identifierValue = element.GetAttribute("id").ToSpaceNormalized();
                if (!string.IsNullOrWhiteSpace(identifierValue))
                {
                    return identifierValue;
                }

                identifierValue = element.GetAttribute("name").ToSpaceNormalized();
                if (!string.IsNullOrWhiteSpace(identifierValue))
                {
                    return identifierValue;
                }

                identifierValue = element.GetAttribute("class").ToSpaceNormalized();
                if (!string.IsNullOrWhiteSpace(identifierValue))
                {
                    return identifierValue;
                }

                identifierValue = element.GetAttribute("alt").ToSpaceNormalized();
                if (!string.IsNullOrWhiteSpace(identifierValue))
                {
                    return identifierValue;
                }

                identifierValue = element.GetAttribute("src").ToSpaceNormalized();
                if (!string.IsNullOrWhiteSpace(identifierValue))
                {
                    return identifierValue;
                }

                return element.Text.ToSpaceNormalized();
            }
            catch (NoSuchElementException)
            {
                ////ignore
            }
            catch (StaleElementReferenceException)
            {
                ////ignore
            }

            return string.Empty;
        }

        /// <summary>
        /// Text is added only when includeText is set and none of id, class or name had a non-blank
        /// value. If the element goes missing or stale part way, the attributes collected so far
        /// are returned.
        /// </summary>
        public static List<Tuple<string, string>> GetMainAttributes(this IWebElement element, bool includeText = true)
        {
            var result = new List<Tuple<string, string>>();

            try
            {
                TryAddAttribute(element, "id", result);

                TryAddAttribute(element, "class", result);

                TryAddAttribute(element, "name", result);

                if (includeText && !result.Any() && !string.IsNullOrWhiteSpace(element.Text))
                {
                    AddAttribute(result, "text", element.Text);
                }
            }
            catch (NoSuchElementException)
            {
                ////ignore
            }
            catch (StaleElementReferenceException)
            {
                ////ignore
            }

            return result;
        }

        private static void TryAddAttribute(IWebElement element, string attributeName, ICollection<Tuple<string, string>> list)
        {
            string value = element.GetAttribute(attributeName);
            if (!string.IsNullOrWhiteSpace(value))
            {
                AddAttribute(list, attributeName, value);
            }
        }

        /// <summary>
        /// Only the exact Environment.NewLine sequence is replaced by a space.
        /// </summary>
        private static void AddAttribute(ICollection<Tuple<string, string>> list, string key, string value)
        {
            list.Add(new Tuple<string, string>(
                key.Trim(),
                value.Trim().Replace(Environment.NewLine, " ")));
        }

        /// <summary>
        /// Tag names are compared case-sensitively against lower-case names. A stale element counts
        /// as not valuable.
        /// </summary>
        public static bool IsValuable(this IWebElement element)
        {
            try
            {
                string tagName = element.TagName;
                return tagName != "script" &&
                       tagName != "noscript" &&
                       tagName != "style" &&
                       tagName != "meta" &&
                       tagName != "link";
            }
            catch (StaleElementReferenceException)
            {
                return false;
            }
        }

        public static bool Compare(this IWebElement sourceWebElement, IWebElement webElement)
        {
            // Elements that are not RemoteWebElement give null, so any comparison involving one
            // returns false.
            int? sourceWebElementHashCode = (sourceWebElement as RemoteWebElement)?.GetHashCode();
            int? webElementHashCode = (webElement as RemoteWebElement)?.GetHashCode();

            return sourceWebElementHashCode != null &&
                   webElementHashCode != null &&
                   sourceWebElementHashCode.Equals(webElementHashCode);
        }

        /// <summary>
        /// Polls property every 100 ms until it returns without throwing. A stale element returns
        /// failed at once. Any other exception is retried.
        /// </summary>
        public static T WaitUntilPropertyIsAvailable<T>(
            this IWebElement element,
            Func<IWebElement, T> property,
            TimeSpan? timeout = null,
            T failed = default(T))
        {
            // The cast truncates, so any timeout under 1 ms, such as 0.5 ms, falls back to 10
            // seconds.
            if (timeout == null || (int)timeout.Value.TotalMilliseconds == 0)
            {
                timeout = TimeSpan.FromSeconds(10);
            }

            // Elapsed time counts only the delays, not the time spent inside property.
            double totalTimeout = timeout.Value.TotalMilliseconds;

            const int DelayMillisecondsInterval = 100;

            int elapsedMilliseconds = 0;

            T result = failed;
            // The loop is capped at 100 tries, about 10 s of delays. With timeout 1 s the eleventh
            // delay brings elapsed to 1100 ms, so the next pass throws TimeoutException. With the
            // 10 s default, elapsed only reaches 10000 ms, so the loop ends and failed is returned
            // without throwing.
            const int iterationsCount = 100;
            for (int i = 0; i < iterationsCount; i++)
            {
                if (elapsedMilliseconds > totalTimeout)
                {
                    throw new TimeoutException("property timeout");
                }

                try
                {
                    result = property(element);
                    break;
                }
                catch (StaleElementReferenceException)
                {
                    return failed;
                }
                catch
                {
                    ////ignore
                }

                Task.Delay(DelayMillisecondsInterval).Wait();
                elapsedMilliseconds += DelayMillisecondsInterval;
            }

            return result;
        }

        public static IWebInspectorElement Cast(this IWebElement seleniumWebElement, IWebInspectorBrowser parentBrowser)
            => parentBrowser.GetBrowserElement(seleniumWebElement);

        /// <summary>
        /// These wrappers return null, false, an empty string or a default Point when no inspector
        /// is given, without touching the element.
        /// </summary>
        public static Dictionary<string, string> GetAllAttributes(this IWebElement seleniumWebElement, IWebInspectorBrowser webInspector)
            => webInspector == null ? null : seleniumWebElement.Cast(webInspector).GetAttributes(true);

        public static void ScrollToMe(this IWebElement seleniumWebElement, IWebInspectorBrowser webInspector, IReadOnlyCollection<IWebElement> frames)
        {
            if (webInspector == null)
            {
                return;
            }

            IWebInspectorElement webInspectorElement = seleniumWebElement.Cast(webInspector);
            // The frames become the element's parents before scrolling; frames must not be null.
            webInspectorElement.Parents = frames.Select(webInspector.GetBrowserElement).ToList();
            webInspectorElement.ScrollToMe();
        }

        public static bool SwitchToMe(this IWebElement seleniumWebElement, IWebInspectorBrowser webInspector)
            => webInspector == null ? false : seleniumWebElement.Cast(webInspector).SwitchToMe();

        public static Point GetPosition(this IWebElement seleniumWebElement, IWebInspectorBrowser webInspector)
            => webInspector == null ? new Point() : seleniumWebElement.Cast(webInspector).GetPosition(false);

        public static Dictionary<string, string> GetAttributes(
            this IWebElement seleniumWebElement,
            IWebInspectorBrowser webInspector,
            bool toLowerCase = true)
            => webInspector == null ? null : seleniumWebElement.Cast(webInspector).GetAttributes(toLowerCase);

        public static string GetXPath(this IWebElement seleniumWebElement, IWebInspectorBrowser webInspector)
            => webInspector == null ? string.Empty : seleniumWebElement.Cast(webInspector).GetXPath(false);

        public static System.Drawing.Bitmap GetScreenshot(
            this IWebElement seleniumWebElement,
            IWebInspectorBrowser webInspector,
            IReadOnlyCollection<IWebElement> parents,
            int border = 0,
            Common.Global.DPI dpi = null)
            => webInspector == null ? null : seleniumWebElement.Cast(webInspector).GetScreenshot(parents, border, dpi);

        public static IWebElement GetParent(this IWebElement seleniumWebElement, IWebInspectorBrowser webInspector)
            => webInspector == null ? null : seleniumWebElement.Cast(webInspector).GetParent();

        public static IReadOnlyList<IWebElement>
        GetValuableChilds(this IWebElement seleniumWebElement, IWebInspectorBrowser webInspector)
        => webInspector == null ? null : seleniumWebElement.Cast(webInspector).GetValuableChilds();

        public static IReadOnlyCollection<IWebElement> FindElementsByXPath(this IWebElement seleniumWebElement, IWebInspectorBrowser webInspector, string xPath)
            => webInspector == null ? null : seleniumWebElement.Cast(webInspector).FindElementsByXPath(xPath);

        /// <summary>
        /// Builds the last parent's XPath sequence followed by one item with this element's own
        /// XPath. A null element gives null, and an element without parents gives just the one
        /// item.
        /// </summary>
        public static IEnumerable<XPathItem> GetFullXPath(this IWebInspectorElement webElement)
        {
            if (webElement == null)
            {
                return null;
            }

            string xPath = webElement.GetXPath(true);

            return (webElement.Parents?.LastOrDefault()?.XPathSequence ?? new List<XPathItem>()).Concat(new List<XPathItem> { new XPathItem(string.Empty, xPath, false) });
        }

        public static Point GetPadding(this IWebElement element)
        {
            int top = GetPadding(element, "padding-top");
            int left = GetPadding(element, "padding-left");

            return new Point
            {
                X = left,
                Y = top
            };
        }

        /// <summary>
        /// Reads a CSS length such as "12px". Values that do not parse as an integer after removing
        /// "px", such as "12.5px" or "1em", give 0.
        /// </summary>
        private static int GetPadding(this IWebElement element, string padding)
        {
            if (!int.TryParse(element.GetCssValue(padding).Replace("px", string.Empty), out int result))
            {
                return 0;
            }

            return result;
        }
    }

    public static class XPathExtension
    {
        public static string ToXPathShadowRootChild(this string xPath)
        {
            if (xPath.StartsWith("./*"))
            {
                string modifiedValue = xPath.Substring(3);

                return "(self::*" + modifiedValue + "|following-sibling::*" + modifiedValue + ")";
            }

            if (xPath.StartsWith(".//*"))
            {
                string modifiedValue = xPath.Substring(4);

                return "((self::*" + modifiedValue + "|following-sibling::*" + modifiedValue + ")|(self::*//*" + modifiedValue + "|following-sibling::*//*" + modifiedValue + "))";
            }

            // Any other input simply loses its first two characters, so it must be at least two
            // characters long.
            string remainder = xPath.Substring(2);

            return "(self::*" + remainder + "|following-sibling::*" + remainder + ")";
        }

        /// <summary>
        /// Quotes a value as an XPath string literal. Null or whitespace comes back unchanged and
        /// unquoted.
        /// </summary>
        public static string ToXPathEscapedValue(this string value)
        {
            if (value.IsNullOrWhiteSpace())
            {
                return value;
            }

            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }

            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }

            // When both quote kinds occur, each apostrophe is split out, so a'b"c becomes
            // concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }
    }
}

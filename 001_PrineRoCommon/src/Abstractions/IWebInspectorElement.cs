using System.Collections.Generic;
using System.Drawing;
using System.Windows;

using OpenQA.Selenium;

using PrineRo.Models.Models.Web.XPath;

using Point = System.Windows.Point;

namespace PrineRo.Common.Abstractions
{
    using PrineRo.Common.Global;
    using PrineRo.Common.Global.Web;

    /// <summary>
    /// Wraps one Selenium element. Point is System.Windows.Point and Bitmap is
    /// System.Drawing.Bitmap. Timeouts are nullable and default to null where optional.
    /// GetAttributes lowercases attribute names unless toLowerCase is false. SelectDropDownOption
    /// returns the text of the option it selected. GetPosition and GetXPath default
    /// withoutSwitchInContext to false, and passing true skips the context switch. CheckIsDropDown
    /// is meant to be called before the drop-down members. Childs and Parents are settable lists
    /// held on the element. SendKeys and UploadFile both take keys, but UploadFile uses them for an
    /// upload. MouseLeftClick and the other click members take no position; they act on the
    /// element's own clickable point on the browser canvas.
    /// </summary>
    public interface IWebInspectorElement : IWebElementInfo
    {
        /// <summary>
        /// A <see cref="OpenQA.Selenium.IWebElement"/> reference to the root source element.
        /// </summary>
        IWebElement SourceWebElement { get; }

        /// <summary>
        /// A web driver element childs.
        /// </summary>
        IReadOnlyList<IWebElement> Childs { get; set; }

        /// <summary>
        /// A web driver element parents.
        /// </summary>
        IReadOnlyCollection<IWebInspectorElement> Parents { get; set; }

        /// <summary>
        /// A web element all information: Location, Size and etc.
        /// </summary>
        void RefreshInfo();

        /// <summary>
        /// Checking whether an element is a drop-down list.
        /// </summary>
        bool CheckIsDropDown();

        /// <summary>
        /// Find an element with the selected option in the drop-down list.
        /// </summary>
        IWebElement GetSelectedOption();

        /// <summary>
        /// Find an collection of option in the drop-down list.
        /// </summary>
        IReadOnlyCollection<IWebElement> GetOptions();

        /// <summary>
        /// Select an option in the drop-down list.
        /// </summary>
        /// <returns>The selected option text.</returns>
        string SelectDropDownOption(WebDropdownSelectionType actionType, WebTextFilterEnum filterMethod, string foundOptionText);

        /// <summary>
        /// Scroll a window with a coordinate of the web element.
        /// </summary>
        void ScrollToMe();

        /// <summary>
        /// Scroll the up on web element.
        /// </summary>
        bool ScrollUp();

        /// <summary>
        /// Scroll the down on web element.
        /// </summary>
        bool ScrollDown();

        /// <summary>
        /// Take a image of the web element on browser canvas.
        /// </summary>
        string ValidateWebElementImage(System.TimeSpan? timeout);

        /// <summary>
        /// Clear the value of the web element.
        /// </summary>
        void Clear();

        /// <summary>
        /// Simulates typing into the web element.
        /// </summary>
        void SendKeys(string keys);

        /// <summary>
        /// Simulates typing with upload into the web element.
        /// </summary>
        void UploadFile(string keys);

        /// <summary>
        /// Get a web element value <see cref="Attributes"/> for the passed attribute. 
        /// </summary>
        string GetAttribute(string attributeName);

        /// <summary>
        /// Get a web element value <see cref="Attributes"/> for the all attribute. 
        /// </summary>
        Dictionary<string, string> GetAttributes(bool toLowerCase = true);

        /// <summary>
        /// Dragged web element <see cref="Point"/> to coordinate of browser window.
        /// </summary>
        /// <param name="toWebElement"></param>
        void DragTo(IWebInspectorElement toWebElement);

        /// <summary>
        /// Is the element a frame?
        /// </summary>
        bool GetIsFrame(System.TimeSpan? timeout = default);

        /// <summary>
        /// Switch frame on browser window web driver element.
        /// </summary>
        bool SwitchToMe();

        /// <summary>
        /// Search for an element by the element tag for a collection of possible source funcs on browser canvas window.
        /// </summary>
        IReadOnlyCollection<IWebElement> FindElements(XPathItem xPath, System.TimeSpan? timeout = default);

        /// <summary>
        /// The redefined function in the web driver for taking the text elements <see cref="OpenQA.Selenium.IWebElement.Text"/>.
        /// </summary>
        string GetText();

        /// <summary>
        /// The redefined function in the web driver for waiting for the elements <see cref="OpenQA.Selenium.IWebElement.Displayed"/>.
        /// </summary>
        void WaitUntilWebElementIsClickable(System.TimeSpan timeout);

        /// <summary>
        /// This <see cref="PrineRo.Common.Global.Web.WebKey.LButton"/> key and click a element <see cref="Point"/> on canvas browser window.
        /// </summary>
        void MouseLeftClick();

        /// <summary>
        /// This <see cref="PrineRo.Common.Global.Web.WebKey.LButton"/> key and double click a element <see cref="Point"/> on canvas browser window.
        /// </summary>
        void MouseDoubleLeftClick();

        /// <summary>
        /// This <see cref="PrineRo.Common.Global.Web.WebKey.RButton"/> key and click a element <see cref="Point"/> on canvas browser window.
        /// </summary>
        void MouseRightClick();

        /// <summary>
        /// This <see cref="PrineRo.Common.Global.Web.WebKey.RButton"/> key and double click a element <see cref="Point"/> on canvas browser window.
        /// </summary>
        void MouseDoubleRightClick();

        /// <summary>
        /// Take a <see cref="Point"/> at clicable place of web element on canvas browser window. 
        /// </summary>
        Point GetPosition(bool withoutSwitchInContext = false);

        /// <summary>
        /// Take a path of web element <see cref="OpenQA.Selenium.By.XPath(string)"/>with a at clicable place frames on canvas browser window. 
        /// </summary>
        string GetXPath(bool withoutSwitchInContext = false);

        /// <summary>
        /// Take a screen shot of this element from parents.
        /// </summary>
        Bitmap GetScreenshot(IReadOnlyCollection<IWebElement> parents, int border, DPI dpi);

        /// <summary>
        /// Return this element from parents.
        /// </summary>
        IWebElement GetParent();

        /// <summary>
        /// Return childrens of this element from parents.
        /// </summary>
        IReadOnlyList<IWebElement> GetValuableChilds();

        /// <summary>
        /// Search for an element by path for a collection of possible source funcs on browser canvas window.
        /// </summary>
        IReadOnlyCollection<IWebElement> FindElementsByXPath(string xPath);

        /// <summary>
        /// Runs func in this element's context and returns its result. Wrap any Selenium calls that
        /// must run inside the element's frame.
        /// </summary>
        T OnContext<T>(System.Func<T> func);
    }
}

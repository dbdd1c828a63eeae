using PrineRo.Common.Abstractions;
using PrineRo.Common.Constants;
using PrineRo.Common.Global.Web;
using PrineRo.Models.Dictionaries.Library;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Element-level contract; most calls name only the element Guid, not its browser.
    /// </summary>
    public interface IWebElementConnectionWorker
    {
        void Click(Guid webBrowserId, Guid webElementId, MouseButtonsEnum mouseButton, double timeoutSeconds);

        void ScrollToElement(Guid webElementId);

        bool ElementScrollUp(Guid webElementId);

        bool ElementScrollDown(Guid webElementId);

        string ValidateElementImage(Guid webElementId, double timeoutSeconds);

        IWebElementInfo GetElementDropDownSelectedOption(Guid webElementId);

        string SetElementDropDown(Guid webElementId, WebDropdownSelectionType actionType, WebTextFilterEnum filterMethod, string optionText);

        void Clear(Guid webElementId);

        /// <summary>
        /// Text goes in chunks with a pause in milliseconds between them, or char by char when
        /// typeByChars is set.
        /// </summary>
        List<IWebElementInfo> SendText(Guid webElementId, string text, int delayMillisecondsBetweenChunks, bool typeByChars, TypingTextSpeed typeSpeed);

        string GetAttribute(Guid webElementId, string attributeName);

        void DragDropElements(Guid fromWebElementId, Guid toWebElementId);

        IWebElementInfo RefreshElementInfo(Guid webElementId);

        /// <summary>
        /// Set and get the last used element as a pair; nothing here takes a browser id.
        /// </summary>
        void SetLastUsedElement(Guid webElementId);

        IWebElementInfo GetLastUsedElement();

        IWebElementShortInfo GetActiveElement(Guid webBrowserId);

        /// <summary>
        /// Nullable hash; null is distinct from any hash value.
        /// </summary>
        int? GetElementHTMLHash(Guid webElementId);
    }
}

using PrineRo.Common.Abstractions;
using PrineRo.Models.Models.Web.XPath;
using System.Collections.Generic;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Identity and locator part of a web element: Id, optional Hash, owning browser, XPath path
    /// and optional occurrence number.
    /// </summary>
    public class WebElementShortInfo : IWebElementShortInfo
    {
        #region IWebObject

        public System.Guid Id { get; set; }
        public int? Hash { get; set; }
        public IWebBrowser Browser { get; set; }

        #endregion IWebObject

        #region IWebElement

        public IEnumerable<XPathItem> XPathSequence { get; set; }
        public int? XPathOccurence { get; set; }
        public bool IsContainsFrameSpecifier { get; set; }

        #endregion IWebElement


    }
}

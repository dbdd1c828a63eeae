using System;
using System.Collections.Generic;
using PrineRo.Models.Models.Web.XPath;

namespace PrineRo.Common.Abstractions
{
    /// <summary>
    /// Locator data for finding the element again: the XPath sequence, an optional occurrence among
    /// matches, and a frame flag.
    /// </summary>
    public interface IWebElementShortInfo
    {
        /// <summary>
        /// The unique of the web element.
        /// </summary>
        Guid Id { get; set; }

        /// <summary>
        ///  The hash key of the web element.
        /// </summary>
        int? Hash { get; set; }

        /// <summary>
        /// A browser instance that the web driver launched.
        /// </summary>
        IWebBrowser Browser { get; set; }
        
        /// <summary>
        /// A XPath sequence to find that element.
        /// </summary>
        IEnumerable<XPathItem> XPathSequence { get; set; }
        
        /// <summary>
        /// An Occurrence to find that element
        /// </summary>
        int? XPathOccurence { get; set; }

        /// <summary>
        ///  Whether the element contains a iframe specifier
        /// </summary>
        bool IsContainsFrameSpecifier { get; set; }
    }
}

using PrineRo.Common.Abstractions;
using PrineRo.Models.Models.Web.XPath;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows;

namespace PrineRo.Models.Models.Web.Elements
{
    /// <summary>
    /// Full description of a recorded web element. Every member declared here carries JsonIgnore,
    /// so only the short-info members are written to JSON. After a JSON round trip, the recorded
    /// details are back at their defaults.
    /// </summary>
    public class WebElementInfo : WebElementShortInfo, IWebElementInfo
    {
        [JsonIgnore]
        public string TagName { get; set; }
        [JsonIgnore]
        public string Text { get; set; }
        [JsonIgnore]
        public int Index { get; set; }
        [JsonIgnore]
        public string Caption { get; set; }
        [JsonIgnore]
        public Dictionary<string, string> Attributes { get; set; }
        [JsonIgnore]
        public Dictionary<string, string> CSS { get; set; }
        [JsonIgnore]
        public Point Position { get; set; }
        [JsonIgnore]
        public Point PositionOnBrowser { get; set; }
        [JsonIgnore]
        public Size Size { get; set; }
        [JsonIgnore]
        public bool IsVisible { get; set; }
        [JsonIgnore]
        public bool IsClickable { get; set; }

        /// <summary>
        /// Gives each new instance a fresh identity. Nothing has set Id before this check, so it is
        /// still Guid.Empty here.
        /// </summary>
        public WebElementInfo()
        {
            if (Id.Equals(System.Guid.Empty))
            {
                Id = System.Guid.NewGuid();
            }
        }

        /// <summary>
        /// Runs both copy constructors first, then replaces the copied XPath data. Hash becomes the
        /// source Id's hash code, overwriting the copied Hash.
        /// </summary>
        public WebElementInfo(IEnumerable<XPathItem> xPathSequence, bool isContainsFrameSpecifier, IWebBrowser webBrowser, IWebElementInfo webElementInfo)
            : this(webBrowser, webElementInfo)
        {
            XPathSequence = xPathSequence;
            IsContainsFrameSpecifier = isContainsFrameSpecifier;
            Hash = webElementInfo.Id.GetHashCode();
        }

        /// <summary>
        /// Binds the copy to the given browser rather than the source's. Attributes and CSS are
        /// assigned by reference, so both elements share those dictionaries.
        /// </summary>
        public WebElementInfo(IWebBrowser webBrowser, IWebElementInfo webElementInfo)
            : this(webElementInfo)
        {
            Index = webElementInfo.Index;
            Attributes = webElementInfo.Attributes;
            CSS = webElementInfo.CSS;
            Caption = webElementInfo.Caption;
            Position = webElementInfo.Position;
            PositionOnBrowser = webElementInfo.PositionOnBrowser;
            Size = webElementInfo.Size;
            TagName = webElementInfo.TagName;
            Text = webElementInfo.Text;
            IsVisible = webElementInfo.IsVisible;
            IsClickable = webElementInfo.IsClickable;
            Browser = webBrowser;
        }

        /// <summary>
        /// Copies only identity and locator members; the details keep their defaults. Id is taken
        /// from the source, so the copy shares its identity.
        /// </summary>
        public WebElementInfo(IWebElementShortInfo webElement)
        {
            Id = webElement.Id;
            Hash = webElement.Hash;
            Browser = webElement.Browser;
            XPathSequence = webElement.XPathSequence;
            XPathOccurence = webElement.XPathOccurence;
            IsContainsFrameSpecifier = webElement.IsContainsFrameSpecifier;
        }


    }
}

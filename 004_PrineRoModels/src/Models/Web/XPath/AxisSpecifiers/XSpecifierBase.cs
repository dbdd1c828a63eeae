using PrineRo.Common.Helpers;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Web.XPath.Expressions;

namespace PrineRo.Models.Models.Web.XPath.AxisSpecifiers
{
    /// <summary>
    /// Represents basis of specifiers.
    /// </summary>
    public abstract class XSpecifierBase : XExpression
    {
        /// <summary>
        /// Initializes the <see cref="XSpecifierBase" /> based on value.
        /// </summary>
        /// <param name="xValue"></param>
        public XSpecifierBase(string xValue = null)
        {
            // XValue is never null after construction.
            XValue = xValue ?? string.Empty;
        }
        
        public string XValue { get; set; }
        /// <summary>
        /// Marks the element as a shadow host. ToXPathFrameSequence splits the locator after such a
        /// specifier.
        /// </summary>
        public bool HasShadowDom { get; set; }

        public XSpecifierType SpecifierType { get; set; }

        /// <summary>
        /// This is computed from XValue on every read, so it reflects values after field
        /// replacement.
        /// </summary>
        public bool IsFrameOrObject => StringHelper.IsFrameOrObjectTagName(XValue);
    }
}

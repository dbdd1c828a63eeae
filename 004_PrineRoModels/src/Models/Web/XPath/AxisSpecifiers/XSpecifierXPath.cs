using System.Collections.Generic;
using PrineRo.Models.Extensions;

namespace PrineRo.Models.Models.Web.XPath.AxisSpecifiers
{
    /// <summary>
    /// Represents wrapper object for custom xpath value.
    /// </summary>
    public class XSpecifierXPath : XSpecifierBase
    {
        public XSpecifierXPath(string xValue = null) : base(xValue)
        {
        }

        /// <summary>
        /// Returns main xpath value.
        /// </summary>
        /// <returns></returns>
        public override string ToXPathString()
        {
            // The stored value is emitted verbatim as a complete fragment, with no axis prefix and
            // no escaping.
            return XValue;
        }

        public override void ReplaceFieldsByValue(IReadOnlyList<WebItemDynamicFieldsModel> fields)
        {
            // A null XValue stays null.
            XValue = XValue?.ReplaceFieldsByValue(fields);
        }
    }
}

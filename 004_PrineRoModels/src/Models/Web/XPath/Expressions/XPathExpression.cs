using System.Collections.Generic;
using PrineRo.Models.Extensions;

namespace PrineRo.Models.Models.Web.XPath.Expressions
{
    public class XPathExpression : XExpression
    {
        public string Xpath { get; set; }

        /// <summary>
        /// The xpath is inserted as is, without escaping.
        /// </summary>
        public XPathExpression(string xpath, bool isPositive = true)
        {
            Xpath = xpath;
            IsPositive = isPositive;
        }

        public override string ToXPathString()
        {
            // A null Xpath renders null in the positive case and "not()" otherwise.
            return IsPositive ? Xpath : $"not({Xpath})";
        }

        public override void ReplaceFieldsByValue(IReadOnlyList<WebItemDynamicFieldsModel> fields)
        {
            // A null Xpath stays null.
            Xpath = Xpath?.ReplaceFieldsByValue(fields);
        }
    }
}

using System;
using System.Collections.Generic;
using PrineRo.Common.Extensions;
using PrineRo.Common.Helpers;
using PrineRo.Common.Helpers.Web;
using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;

namespace PrineRo.Models.Models.Web.XPath.Expressions
{
    /// <summary>
    /// Represents xpath attribute expression. E.g. [@value="aaa"], [contains(@value,"aaa")], [starts-with(@value,"aaa")], [not(@value, "aaa")].
    /// </summary> 
    public class XAttributeExpression : XExpression
    {
        /// <summary>
        /// Initializes the <see cref="XAttributeExpression" /> instance.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="condition"></param>
        public XAttributeExpression(string name, string value,
            XConditionEnum condition = XConditionEnum.Equal, bool isPositive = true)
        {
            Name = name;
            Value = value;
            Condition = condition;
            IsPositive = isPositive && condition.IsPositive();
        }

        public XConditionEnum Condition { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }

        /// <summary>
        /// Returns xpath string. 
        /// </summary>
        /// <returns></returns>
        public override string ToXPathString()
        {
            string xpath;
            // When the wildcard helper produces the test, Condition is not used; only the not()
            // wrapping below still applies.
            if (!XPathHelper.TryToXPathWithWildCardString($"@{Name}", Value, out xpath))
            {
                var xExpr = Value.ToXPathEscapedValue();
                // Each Not* case builds the same test as its positive pair. The negation comes
                // only from IsPositive, which the constructor derives from the condition and isPositive.
                switch (Condition)
                {
                    case XConditionEnum.Contains:
                    case XConditionEnum.NotContains:
                        // For example, Name "class" gives "contains(@class,<escaped value>)".
                        xpath = $"contains(@{Name}," + xExpr + ")";
                        break;
                    case XConditionEnum.StartWith:
                    case XConditionEnum.NotStartWith:
                        xpath = $"starts-with(@{Name}," + xExpr + ")";
                        break;
                    case XConditionEnum.Equal:
                    case XConditionEnum.NotEqual:
                        xpath = $"@{Name}=" + xExpr;
                        break;
                    default:
                        // Any condition outside the six listed ones throws.
                        throw new NotSupportedException();
                }
            }

            return IsPositive ? xpath : $"not({xpath})";
        }

        public override void ReplaceFieldsByValue(IReadOnlyList<WebItemDynamicFieldsModel> fields)
        {
            // Name and Value may both hold dynamic field placeholders. Null values stay null.
            Value = Value?.ReplaceFieldsByValue(fields);
            Name = Name?.ReplaceFieldsByValue(fields);
        }
    }
}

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
    /// Represents xpath text expression. E.g. normalize-space(.) = "aaa", starts-with(normalize-space(.), "aaa"),  and contains(normalize-space(.), "aaa").
    /// </summary>
    public class XTextExpression : XExpression
    {
        /// <summary>
        /// Text stays null and Condition keeps its default here, so both must be set before
        /// rendering.
        /// </summary>
        public XTextExpression()
        {
            IsPositive = true;
        }

        /// <summary>
        /// Initializes the <see cref="XTextExpression" /> instance.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="condition"></param>
        public XTextExpression(string text,
            XConditionEnum condition)
        {
            // The text is normalized at construction, and IsPositive follows the condition.
            Text = text.ToSpaceNormalized();
            Condition = condition;
            IsPositive = condition.IsPositive();
        }

        public string Text { get; set; }
        public XConditionEnum Condition { get; set; }

        /// <summary>
        /// Returns xpath string. 
        /// </summary>
        /// <returns></returns>
        public override string ToXPathString()
        {
            string xpath;
            // normalize-space(.) compares against the element's whole string value, including
            // descendant text, with runs of whitespace collapsed and ends trimmed.
            if (!XPathHelper.TryToXPathWithWildCardString("normalize-space(.)", Text, out xpath))
            {
                // The text is normalized again because Text may have been set or replaced by field
                // values after construction.
                var xExpr = StringHelper.ToSpaceNormalized(Text).ToXPathEscapedValue();

                // Each Not* case builds the same test as its positive pair. The not() wrapping
                // below depends only on IsPositive.
                switch (Condition)
                {
                    case XConditionEnum.Equal:
                    case XConditionEnum.NotEqual:
                        // For example, "Save  changes" with Equal gives "normalize-space(.) =
                        // <escaped 'Save changes'>".
                        xpath = "normalize-space(.) = " + xExpr;
                        break;
                    case XConditionEnum.StartWith:
                    case XConditionEnum.NotStartWith:
                        xpath = "starts-with(normalize-space(.)," + xExpr + ")";
                        break;
                    case XConditionEnum.Contains:
                    case XConditionEnum.NotContains:
                        xpath = "contains(normalize-space(.), " + xExpr + ")";
                        break;
                    default:
                        // Any condition outside the six listed ones throws.
                        throw new NotSupportedException();
                }
            }

            return IsPositive ? xpath : $"not({xpath})";
        }

        /// <summary>
        /// Creates the contains type text expression
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static XTextExpression CreateContains(string text)
        {
            return new XTextExpression(text, XConditionEnum.Contains);
        }


        /// <summary>
        /// Creates the start-with type text expression
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static XTextExpression CreateStartWith(string text)
        {
            return new XTextExpression(text, XConditionEnum.StartWith);
        }

        /// <summary>
        /// Creates the equal type text expression
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static XTextExpression CreateEquels(string text)
        {
            return new XTextExpression(text, XConditionEnum.Equal);
        }

        public override void ReplaceFieldsByValue(IReadOnlyList<WebItemDynamicFieldsModel> fields)
        {
            // A null Text stays null. Replaced text is normalized when the xpath is built.
            Text = Text?.ReplaceFieldsByValue(fields);
        }
    }
}

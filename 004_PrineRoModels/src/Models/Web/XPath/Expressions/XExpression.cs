using System.Collections.Generic;

namespace PrineRo.Models.Models.Web.XPath.Expressions
{
    /// <summary>
    /// Base of predicate parts. The shown expression types wrap their output in not(...) when
    /// IsPositive is false.
    /// </summary>
    public abstract class XExpression : XBase
    {
        public abstract void ReplaceFieldsByValue(IReadOnlyList<WebItemDynamicFieldsModel> fields);

        public bool IsPositive { get; set; }
    }
}

using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Matches by expand/collapse state, given as an enum name that may contain field placeholders.
    /// </summary>
    public class ExpandCollapseStateDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<ExpandCollapseStateEnum>
    {
        public ExpandCollapseStateDesktopStrategyExpression() : base(AutomationTypeEnum.ExpandCollapseState)
        {

        }

        public ExpandCollapseStateDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.ExpandCollapseState)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // The lookup ignores case and throws when the resolved text names no member.
            return new ExpandCollapseStateDesktopElementCondition(GetRuntimeValue(fields), PropertyId);
        }
    }
}

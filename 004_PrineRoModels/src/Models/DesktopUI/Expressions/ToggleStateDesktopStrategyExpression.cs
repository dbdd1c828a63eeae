using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Matches by toggle state. The text becomes a ToggleStateEnum member after placeholders are
    /// replaced.
    /// </summary>
    public class ToggleStateDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<ToggleStateEnum>
    {
        public ToggleStateDesktopStrategyExpression() : base(AutomationTypeEnum.ToggleState)
        {

        }

        public ToggleStateDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.ToggleState)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // A name that matches no member, in any letter case, throws before this condition is
            // made.
            return new ToggleStateDesktopElementCondition(GetRuntimeValue(fields), PropertyId);
        }
    }
}

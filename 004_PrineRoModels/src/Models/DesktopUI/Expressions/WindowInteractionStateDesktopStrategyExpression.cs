using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Matches by window interaction state. The text becomes a WindowInteractionStateEnum member
    /// after placeholders are replaced.
    /// </summary>
    public class WindowInteractionStateDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<WindowInteractionStateEnum>
    {
        public WindowInteractionStateDesktopStrategyExpression() : base(AutomationTypeEnum.WindowInteractionState)
        {

        }

        public WindowInteractionStateDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.WindowInteractionState)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // A name that matches no member, in any letter case, throws before this condition is
            // made.
            return new WindowInteractionStateDesktopElementCondition(GetRuntimeValue(fields), PropertyId);
        }
    }
}

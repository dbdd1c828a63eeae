using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Matches by window visual state. The text becomes a WindowVisualStateEnum member after
    /// placeholders are replaced.
    /// </summary>
    public class WindowVisualStateDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<WindowVisualStateEnum>
    {
        public WindowVisualStateDesktopStrategyExpression() : base(AutomationTypeEnum.WindowVisualState)
        {

        }

        public WindowVisualStateDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.WindowVisualState)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // A name that matches no member, in any letter case, throws before this condition is
            // made.
            return new WindowVisualStateDesktopElementCondition(GetRuntimeValue(fields), PropertyId);
        }
    }
}

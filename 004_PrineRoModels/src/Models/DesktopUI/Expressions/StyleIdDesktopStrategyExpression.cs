using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Matches by style id. The text becomes a StyleIdEnum member after placeholders are replaced.
    /// </summary>
    public class StyleIdDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<StyleIdEnum>
    {
        public StyleIdDesktopStrategyExpression() : base(AutomationTypeEnum.StyleId)
        {

        }

        public StyleIdDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.StyleId)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // A name that matches no member, in any letter case, throws before this condition is
            // made.
            return new StyleIdDesktopElementCondition(GetRuntimeValue(fields), PropertyId);
        }
    }
}

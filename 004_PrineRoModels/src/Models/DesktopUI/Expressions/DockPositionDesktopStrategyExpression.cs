using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Matches by dock position. The text is resolved to a DockPositionEnum member after field
    /// substitution, ignoring case.
    /// </summary>
    public class DockPositionDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<DockPositionEnum>
    {
        public DockPositionDesktopStrategyExpression() : base(AutomationTypeEnum.DockPosition)
        {

        }

        public DockPositionDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.DockPosition)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // Throws InvalidDesktopStrategyException when the resolved text names no member.
            return new DockPositionDesktopElementCondition(GetRuntimeValue(fields), PropertyId);
        }
    }
}

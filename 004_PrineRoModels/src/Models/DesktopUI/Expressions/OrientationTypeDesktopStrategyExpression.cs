using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Matches by orientation. The text becomes an OrientationTypeEnum member after placeholders
    /// are replaced.
    /// </summary>
    public class OrientationTypeDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<OrientationTypeEnum>
    {
        public OrientationTypeDesktopStrategyExpression() : base(AutomationTypeEnum.OrientationType)
        {

        }

        public OrientationTypeDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.OrientationType)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // An unknown name, in any letter case, throws InvalidDesktopStrategyException before
            // this condition is made.
            return new OrientationTypeDesktopElementCondition(GetRuntimeValue(fields), PropertyId);
        }
    }
}

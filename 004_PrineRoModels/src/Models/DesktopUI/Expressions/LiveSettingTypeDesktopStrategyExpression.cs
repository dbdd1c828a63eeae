using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Matches by live setting. The text becomes a LiveSettingEnum member after placeholders are
    /// replaced.
    /// </summary>
    public class LiveSettingTypeDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<LiveSettingEnum>
    {
        public LiveSettingTypeDesktopStrategyExpression() : base(AutomationTypeEnum.LiveSetting)
        {

        }

        public LiveSettingTypeDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.LiveSetting)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // An unknown name, in any letter case, throws InvalidDesktopStrategyException before
            // this condition is made.
            return new LiveSettingTypeDesktopElementCondition(GetRuntimeValue(fields), PropertyId);
        }
    }
}

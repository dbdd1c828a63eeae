using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Common.Helpers;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System;
using System.Collections.Generic;
using System.Text;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    public class ControlTypeDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<ControlTypeEnum>
    {
        public ControlTypeDesktopStrategyExpression() : base(AutomationTypeEnum.ControlType)
        {

        }

        public ControlTypeDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.ControlType)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // The matched member is passed through ControlTypeEnumHelper.Convert(GetId()), so the condition carries
            // that result and not the enum member itself.
            return new ControlTypeDesktopElementCondition(ControlTypeEnumHelper.Convert(GetRuntimeValue(fields).GetId()), PropertyId);
        }

        /// <summary>
        /// The message names the type as ControlType instead of using typeof(T).Name.
        /// </summary>
        protected override string InvalidCastMessage(string stringValue)
        {
           return $"'{stringValue}' is not valid ControlType value.";
        }
    }
}

using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Models.Constants;
using PrineRo.Models.Exceptions;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;


namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Compares a 32-bit integer property using the numeric condition chosen in Condition.
    /// </summary>
    public class IntegerDesktopStrategyExpression : BaseNumberDesktopStrategyExpression
    {
        public IntegerDesktopStrategyExpression() : base(AutomationTypeEnum.Int)
        {

        }

        public IntegerDesktopStrategyExpression(int propertyId, string value, DesktopNumberConditionEnum condition) : base(propertyId, value, AutomationTypeEnum.Int, condition)
        {

        }

        protected override IStrategyExpression GetCopyInternal(object value)
        {
            // Builds the copy directly instead of through the factory so Condition carries over to
            // it.
            return new IntegerDesktopStrategyExpression(PropertyId, value?.ToString(), Condition);
        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            var stringValue = Value.ReplaceFieldsByValue(fields);
            // Only whole numbers in the Int32 range parse. For example, "2.0" or "3000000000"
            // reach the exception below.
            if (int.TryParse(stringValue, out var intResult))
            {
                return new IntegerDesktopElementCondition(intResult, PropertyId, Condition);
            }

            throw new InvalidDesktopStrategyException($"Cannot parse '{stringValue}' to integer value");
        }
    }
}

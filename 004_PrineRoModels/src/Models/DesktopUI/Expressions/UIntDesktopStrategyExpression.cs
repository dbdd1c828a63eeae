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
    /// Numeric expression for properties typed as UInt. Condition selects the comparison applied at
    /// run time.
    /// </summary>
    public class UIntDesktopStrategyExpression : BaseNumberDesktopStrategyExpression
    {
        public UIntDesktopStrategyExpression() : base(AutomationTypeEnum.UInt)
        {

        }

        public UIntDesktopStrategyExpression(int propertyId, string value, DesktopNumberConditionEnum condition) : base(propertyId, value, AutomationTypeEnum.UInt, condition)
        {

        }

        protected override IStrategyExpression GetCopyInternal(object value)
        {
            // Builds the copy directly instead of through the factory so the comparison Condition
            // is kept.
            return new UIntDesktopStrategyExpression(PropertyId, value?.ToString(), Condition);
        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            var stringValue = Value.ReplaceFieldsByValue(fields);
            // The text is parsed with int.TryParse and the result is passed to an
            // IntegerDesktopElementCondition, so only Int32-range whole numbers get through.
            if (int.TryParse(stringValue, out var intResult))
            {
                return new IntegerDesktopElementCondition(intResult, PropertyId, Condition);
            }

            throw new InvalidDesktopStrategyException($"Cannot parse '{stringValue}' to integer value");
        }
    }
}

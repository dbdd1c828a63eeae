using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Models.Constants;
using PrineRo.Models.Exceptions;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System;
using System.Collections.Generic;


namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Compares a double-typed property. Condition decides which numeric comparison is made.
    /// </summary>
    public class DoubleDesktopStrategyExpression : BaseNumberDesktopStrategyExpression
    {
        public DoubleDesktopStrategyExpression() : base(AutomationTypeEnum.Double)
        {

        }

        public DoubleDesktopStrategyExpression(int propertyId, string value, DesktopNumberConditionEnum condition) : base(propertyId, value, AutomationTypeEnum.Double, condition)
        {

        }

        protected override IStrategyExpression GetCopyInternal(object value)
        {
            // Builds the copy directly instead of through the factory so Condition carries over. A
            // null value gives a null string.
            return new DoubleDesktopStrategyExpression(PropertyId, value?.ToString(), Condition);
        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            var stringValue = Value.ReplaceFieldsByValue(fields);
            // Parsing follows the current culture, so "1.5" can fail where a comma is the decimal
            // separator.
            if (double.TryParse(stringValue, out var doubleValue))
            {
                return new DoubleDesktopElementCondition(doubleValue, PropertyId, Condition);
            }

            throw new InvalidDesktopStrategyException($"Cannot parse '{stringValue}' to double value");
        }
    }
}

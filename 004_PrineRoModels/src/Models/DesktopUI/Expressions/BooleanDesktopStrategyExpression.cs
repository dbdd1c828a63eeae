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
    /// Although it is typed over BooleanEnum, this builds a plain bool condition and never uses the
    /// enum lookup.
    /// </summary>
    public class BooleanDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<BooleanEnum>
    {
        public BooleanDesktopStrategyExpression() : base(AutomationTypeEnum.Bool)
        {

        }

        public BooleanDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.Bool)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            var stringValue = Value.ReplaceFieldsByValue(fields);
            // bool.TryParse ignores case and surrounding whitespace, so " TRUE " succeeds, while
            // "1" or "yes" end in the exception below.
            if (bool.TryParse(Value.ReplaceFieldsByValue(fields), out var boolValue))
            {
                return new DesktopElementCondition<bool>(boolValue, PropertyId);
            }

            throw new InvalidDesktopStrategyException($"Cannot parse '{stringValue}' to boolean value");
        }
    }
}

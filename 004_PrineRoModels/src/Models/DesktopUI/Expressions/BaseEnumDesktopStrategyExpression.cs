using PrineRo.Common.Abstractions;
using PrineRo.Common.Helpers;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.DesktopUI.Runtime;
using PrineRo.Models.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// The enum name is kept as text so it can contain field placeholders. It is turned into T only
    /// when a runtime condition is built.
    /// </summary>
    public abstract class BaseEnumDesktopStrategyExpression<T> : BaseDesktopStrategyExpression<string> where T : struct, IConvertible, IComparable, IFormattable
    {
        protected BaseEnumDesktopStrategyExpression(AutomationTypeEnum type) : base(type)
        {

        }

        protected BaseEnumDesktopStrategyExpression(int propertyId, string value, AutomationTypeEnum type) : base(propertyId, value, type)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            return new DesktopElementCondition<T>(GetRuntimeValue(fields), PropertyId);
        }

        protected T GetRuntimeValue(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // With a null or empty field list, substitution is skipped and the raw text is used.
            var stringValue = fields != null && fields.Any() ? Value.ReplaceFieldsByValue(fields) : Value;

            // Names match ignoring case, so "Foo", "foo" and "FOO" all select a member named Foo.
            var enumValues = EnumerationHelper.GetAllValues<T>().Where(c =>
                string.Equals(c.ToString(), stringValue, StringComparison.OrdinalIgnoreCase)).ToList();

            if (!enumValues.Any())
            {
                // When no name matches, this reports an error rather than falling back to a
                // default member.
                throw new InvalidDesktopStrategyException(InvalidCastMessage(stringValue));
            }

            // If several members share a name ignoring case, the first one listed wins.
            return enumValues.First();
        }

        protected virtual string InvalidCastMessage(string stringValue)
        {
            return $"'{stringValue}' is not valid  {typeof(T).Name} value.";
        }
    }
}

using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    public class StringDesktopStrategyExpression : BaseDesktopStrategyExpression<string>, IStringDesktopStrategyExpression
    {
        public DesktopStringConditionEnum Condition { get; set; }

        public StringDesktopStrategyExpression() : base(AutomationTypeEnum.String)
        {

        }

        /// <summary>
        /// A multi-line value keeps only its first line and switches to StartsWith. For example,
        /// "Save\r\nAll" becomes "Save" with StartsWith, while "Save" alone uses Equals.
        /// </summary>
        public StringDesktopStrategyExpression(int propertyId, string value) : base(propertyId, AutomationTypeEnum.String)
        {
            string[] matches = Regex.Split(value, @"[\n\r]+");
            Condition = matches.Length > 1 ? DesktopStringConditionEnum.StartWith : DesktopStringConditionEnum.Equal;
            Value = matches.Any() ? matches[0] : string.Empty;
        }

        /// <summary>
        /// A null value is stored as an empty string so preview and substitution always get a
        /// string.
        /// </summary>
        public StringDesktopStrategyExpression(int propertyId, string value, DesktopStringConditionEnum condition) : base(propertyId, value ?? string.Empty, AutomationTypeEnum.String)
        {
            Condition = condition;
        }

        public override string GetPreviewValue()
        {
            // The preview shows only the first line of a multi-line value.
            var matches = Regex.Split(Value, @"[\n\r]+");
            return matches.Any() ? matches[0] : base.GetPreviewValue();
        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            return new StringDesktopElementCondition(Value.ReplaceFieldsByValue(fields), PropertyId, Condition);
        }

        protected override IStrategyExpression GetCopyInternal(object value)
        {
            // Uses the explicit-condition constructor so the copy keeps Condition instead of
            // deriving it again from line breaks.
            return new StringDesktopStrategyExpression(PropertyId, value?.ToString(), Condition);
        }
    }
}

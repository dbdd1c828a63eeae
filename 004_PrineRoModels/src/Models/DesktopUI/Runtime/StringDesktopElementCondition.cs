using System;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Models.Constants;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Compares the text read from the element with the stored text by the chosen Condition.
    /// </summary>
    public class StringDesktopElementCondition : DesktopElementCondition<string>
    {
        /// <summary>
        /// A public field, so it can change after construction; GetCopy takes its current value.
        /// </summary>
        public DesktopStringConditionEnum Condition;

        public StringDesktopElementCondition(string runtimeValue, int propertyId, DesktopStringConditionEnum condition) : base(runtimeValue, propertyId)
        {
            Condition = condition;
        }

        /// <summary>
        /// compared is the element's text and runtime is the stored text. For example, stored "ab"
        /// with StartWith matches "abc" but not "xab".
        /// </summary>
        protected override bool IsSatisfiesInternal(string runtime, string compared)
        {
            // Null counts as empty, so a null stored text with Contains or StartWith matches every
            // element.
            runtime = runtime ?? string.Empty;
            compared = compared ?? string.Empty;
            switch (Condition)
            {
                case DesktopStringConditionEnum.Equal:
                    return string.Equals(compared, runtime, StringComparison.Ordinal);
                case DesktopStringConditionEnum.NotEqual:
                    return !string.Equals(compared, runtime, StringComparison.Ordinal);
                case DesktopStringConditionEnum.Contains:
                    // String.Contains compares ordinally, like the other branches.
                    return compared.Contains(runtime);
                case DesktopStringConditionEnum.NotContains:
                    return !compared.Contains(runtime);
                case DesktopStringConditionEnum.StartWith:
                    return compared.StartsWith(runtime, StringComparison.Ordinal);
                case DesktopStringConditionEnum.NotStartWith:
                    return !compared.StartsWith(runtime, StringComparison.Ordinal);
                case DesktopStringConditionEnum.EndWith:
                    // Any Condition value not listed above falls through to the false return
                    // below.
                    return compared.EndsWith(runtime, StringComparison.Ordinal);
            }

            return false;
        }

        /// <summary>
        /// This does the same as the base class: it returns a copy with the same operator.
        /// </summary>
        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            return GetCopy();
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new StringDesktopElementCondition(runtimeValue, PropertyId, Condition);
        }
    }
}

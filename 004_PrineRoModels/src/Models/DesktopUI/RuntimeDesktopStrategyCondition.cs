using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;

namespace PrineRo.Models.Models.DesktopUI
{
    /// <summary>
    /// A strategy condition with its fields resolved, ready to test elements with.
    /// </summary>
    public class RuntimeDesktopStrategyCondition : IRuntimeDesktopStrategyCondition
    {
        public RuntimeDesktopStrategyCondition(IDesktopElementCondition condition, DesktopUICondition conditionType, int? occurrence)
        {
            Condition = condition;
            ConditionType = conditionType;
            Occurrence = occurrence;
        }

        public DesktopUICondition ConditionType { get; }

        public int? Occurrence { get; }

        public IDesktopElementCondition Condition { get; }

        public IRuntimeDesktopStrategyCondition GetCopy()
        {
            // The inner condition is copied through its own GetCopy, so the two objects never
            // share it. ConditionType and Occurrence are copied as they are.
            return new RuntimeDesktopStrategyCondition(Condition.GetCopy(), ConditionType, Occurrence);
        }
    }
}

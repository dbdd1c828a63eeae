using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Models.Constants;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Compares a floating-point property read from the element with the stored number, using the
    /// operator chosen in Condition.
    /// </summary>
    public class DoubleDesktopElementCondition : DesktopElementCondition<double>
    {
        public DesktopNumberConditionEnum Condition;
        /// <summary>
        /// The value read from the element stands on the left side. For example, with a stored 5
        /// and GreatThan, a read value of 7 matches and 5 does not.
        /// </summary>
        protected override bool IsSatisfiesInternal(double runtime, double compared)
        {
            switch (Condition)
            {
                case DesktopNumberConditionEnum.Equal:
                    return compared == runtime;
                case DesktopNumberConditionEnum.NotEqual:
                    return compared != runtime;
                case DesktopNumberConditionEnum.GreatThan:
                    return compared > runtime;
                case DesktopNumberConditionEnum.GreaterOrEqual:
                    return compared >= runtime;
                case DesktopNumberConditionEnum.LessThan:
                    return compared < runtime;
                case DesktopNumberConditionEnum.LessOrEqual:
                    return compared <= runtime;
            }

            // Any Condition value not listed above never matches.
            return false;
        }


        public DoubleDesktopElementCondition(double runtimeValue, int propertyId, DesktopNumberConditionEnum condition) : base(runtimeValue, propertyId)
        {
            Condition = condition;
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            // Keeps the operator so the upgraded condition compares the same way.
            return new DoubleDesktopElementCondition(runtimeValue, PropertyId, Condition);
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new DoubleDesktopElementCondition(Value, PropertyId, Condition);
        }
    }
}

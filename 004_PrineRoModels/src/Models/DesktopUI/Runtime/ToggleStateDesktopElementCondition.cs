using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using System.Windows.Automation;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Checks a toggle-state property of an element against a stored ToggleStateEnum.
    /// </summary>
    public class ToggleStateDesktopElementCondition : DesktopElementCondition<ToggleStateEnum>
    {
        public ToggleStateDesktopElementCondition(ToggleStateEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId)
        {
        }

        protected override bool TryConvert(object value, out ToggleStateEnum result)
        {
            // A null or non-ToggleState value fails the conversion, so the condition cannot match.
            if (!(value is ToggleState))
            {
                result = ToggleStateEnum.Indeterminate;
                return false;
            }

            // Unboxes as ToggleState first, then casts by number, so the ToggleStateEnum members
            // must keep the same integer values.
            ToggleStateEnum convertedValue = (ToggleStateEnum)(ToggleState)value;
            return base.TryConvert(convertedValue, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            // Builds a new instance with the same expected value and property id; the upgrader is
            // not used.
            return new ToggleStateDesktopElementCondition(runtimeValue, PropertyId);
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new ToggleStateDesktopElementCondition(runtimeValue, PropertyId);
        }
    }
}

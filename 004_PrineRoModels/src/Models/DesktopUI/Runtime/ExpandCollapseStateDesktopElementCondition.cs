using PrineRo.Common.Constants;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using System.Windows.Automation;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Checks an expand/collapse-state property of an element against a stored
    /// ExpandCollapseStateEnum.
    /// </summary>
    public class ExpandCollapseStateDesktopElementCondition : DesktopElementCondition<ExpandCollapseStateEnum>
    {
        public ExpandCollapseStateDesktopElementCondition(ExpandCollapseStateEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId)
        {
        }

        protected override bool TryConvert(object value, out ExpandCollapseStateEnum result)
        {
            // A null or non-ExpandCollapseState value fails the conversion; Collapsed is only a
            // placeholder for the out parameter.
            if (!(value is ExpandCollapseState))
            {
                result = ExpandCollapseStateEnum.Collapsed;
                return false;
            }


            // Unboxes to the UI Automation enum, then casts by number, so ExpandCollapseStateEnum
            // values must match its integers.
            ExpandCollapseStateEnum convertedValue = (ExpandCollapseStateEnum)(ExpandCollapseState)value;
            return base.TryConvert(convertedValue, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            // Returns an equal copy; the upgrader is not used.
            return new ExpandCollapseStateDesktopElementCondition(runtimeValue, PropertyId);
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new ExpandCollapseStateDesktopElementCondition(runtimeValue, PropertyId);
        }
    }
}

using PrineRo.Common.Constants;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using System.Windows.Automation;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Checks a dock-position property of an element against a stored DockPositionEnum.
    /// </summary>
    public class DockPositionDesktopElementCondition : DesktopElementCondition<DockPositionEnum>
    {
        public DockPositionDesktopElementCondition(DockPositionEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId)
        {
        }

        protected override bool TryConvert(object value, out DockPositionEnum result)
        {
            // A null or non-DockPosition value fails the conversion; None only fills the out
            // parameter.
            if (!(value is DockPosition))
            {
                result = DockPositionEnum.None;
                return false;
            }


            // The unbox must use the exact DockPosition type, and the following cast maps by
            // integer value, so both enums must agree numerically.
            DockPositionEnum convertedValue = (DockPositionEnum)(DockPosition)value;
            return base.TryConvert(convertedValue, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            // Returns an equal copy; the upgrader is not used.
            return new DockPositionDesktopElementCondition(runtimeValue, PropertyId);
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new DockPositionDesktopElementCondition(runtimeValue, PropertyId);
        }
    }
}

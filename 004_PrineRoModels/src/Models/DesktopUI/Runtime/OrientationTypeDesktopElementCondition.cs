using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using System.Windows.Automation;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Checks an orientation property of an element against a stored OrientationTypeEnum.
    /// </summary>
    public class OrientationTypeDesktopElementCondition : DesktopElementCondition<OrientationTypeEnum>
    {
        public OrientationTypeDesktopElementCondition(OrientationTypeEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId)
        {
        }

        protected override bool TryConvert(object value, out OrientationTypeEnum result)
        {
            // A null or non-OrientationType value fails the conversion; None is only a placeholder
            // for the out parameter.
            if (!(value is OrientationType))
            {
                result = OrientationTypeEnum.None;
                return false;
            }


            // Unboxes to OrientationType, then casts by number, so OrientationTypeEnum must mirror
            // its integer values, for example Horizontal and Vertical.
            OrientationTypeEnum convertedValue = (OrientationTypeEnum)(OrientationType)value;
            return base.TryConvert(convertedValue, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            // Returns an equal copy; the upgrader is not used.
            return new OrientationTypeDesktopElementCondition(runtimeValue, PropertyId);
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new OrientationTypeDesktopElementCondition(runtimeValue, PropertyId);
        }
    }
}

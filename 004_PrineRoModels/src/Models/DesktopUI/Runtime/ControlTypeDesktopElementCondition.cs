using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using System.Windows.Automation;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Checks a control-type property of an element against a stored ControlTypeEnum.
    /// </summary>
    public class ControlTypeDesktopElementCondition : DesktopElementCondition<ControlTypeEnum>
    {
        public ControlTypeDesktopElementCondition(ControlTypeEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId)
        {
        }

        protected override bool TryConvert(object value, out ControlTypeEnum result)
        {
            // There is no type check here, so the value must already be a boxed ControlTypeEnum or
            // its exact underlying type. Any other object, including null, throws instead of
            // returning false.
            ControlTypeEnum convertedValue = (ControlTypeEnum)value;
            return base.TryConvert(convertedValue, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            // Returns an equal copy; the upgrader is not used.
            return new ControlTypeDesktopElementCondition(runtimeValue, PropertyId);
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new ControlTypeDesktopElementCondition(runtimeValue, PropertyId);
        }
    }
}

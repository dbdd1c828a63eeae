using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using System.Windows.Automation;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Checks a live-region setting of an element against a stored LiveSettingEnum.
    /// </summary>
    public class LiveSettingTypeDesktopElementCondition : DesktopElementCondition<LiveSettingEnum>
    {
        public LiveSettingTypeDesktopElementCondition(LiveSettingEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId)
        {
        }

        protected override bool TryConvert(object value, out LiveSettingEnum result)
        {
            // A null or non-int live setting value fails the conversion; Off only fills the out
            // parameter.
            if (!(value is int))
            {
                result = LiveSettingEnum.Off;
                return false;
            }


            // Unboxes to int, then casts by number, so each LiveSettingEnum member needs
            // the same integer as its counterpart.
            LiveSettingEnum convertedValue = (LiveSettingEnum)(int)value;
            return base.TryConvert(convertedValue, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            // Returns an equal copy; the upgrader is not used.
            return new LiveSettingTypeDesktopElementCondition(runtimeValue, PropertyId);
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new LiveSettingTypeDesktopElementCondition(runtimeValue, PropertyId);
        }
    }
}

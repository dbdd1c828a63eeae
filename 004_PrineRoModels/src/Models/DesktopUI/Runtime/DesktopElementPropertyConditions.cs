using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using System.Windows.Automation;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    public class StyleIdDesktopElementCondition : DesktopElementCondition<StyleIdEnum>
    {
        public StyleIdDesktopElementCondition(StyleIdEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId) { }

        protected override bool TryConvert(object value, out StyleIdEnum result)
        {
            // The property value arrives boxed as object; anything other than a StyleId id (an int),
            // including null, is a failed conversion.
            if (!(value is int windowStyle))
            {
                // The out value must be set even on failure; Normal is only a placeholder since
                // false is returned.
                result = StyleIdEnum.Normal;
                return false;
            }
            // The cast relies on StyleIdEnum sharing the numeric values of the StyleId ids.
            return base.TryConvert((StyleIdEnum)windowStyle, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            // Upgrading needs nothing from the upgrader; the same value and property id are kept.
            return new StyleIdDesktopElementCondition(runtimeValue, PropertyId);
        }
        public override IDesktopElementCondition GetCopy()
        {
            return new StyleIdDesktopElementCondition(runtimeValue, PropertyId);
        }
    }

    public class WindowVisualStateDesktopElementCondition : DesktopElementCondition<WindowVisualStateEnum>
    {
        public WindowVisualStateDesktopElementCondition(WindowVisualStateEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId) { }

        protected override bool TryConvert(object value, out WindowVisualStateEnum result)
        {
            // Only a UI Automation WindowVisualState converts; other values or null fail.
            if (!(value is WindowVisualState windowVisualState))
            {
                result = WindowVisualStateEnum.Normal;
                return false;
            }
            // The cast assumes WindowVisualStateEnum mirrors WindowVisualState numerically.
            return base.TryConvert((WindowVisualStateEnum)windowVisualState, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            return new WindowVisualStateDesktopElementCondition(runtimeValue, PropertyId);
        }
        public override IDesktopElementCondition GetCopy()
        {
            return new WindowVisualStateDesktopElementCondition(runtimeValue, PropertyId);
        }
    }

    public class WindowInteractionStateDesktopElementCondition : DesktopElementCondition<WindowInteractionStateEnum>
    {

        public WindowInteractionStateDesktopElementCondition(WindowInteractionStateEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId) { }

        protected override bool TryConvert(object value, out WindowInteractionStateEnum result)
        {
            // Only a UI Automation WindowInteractionState converts; other values or null fail.
            if (!(value is WindowInteractionState windowInteractionState))
            {
                // NotResponding is only the required out value here; callers must check the false
                // return.
                result = WindowInteractionStateEnum.NotResponding;
                return false;
            }
            return base.TryConvert((WindowInteractionStateEnum)windowInteractionState, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            return new WindowInteractionStateDesktopElementCondition(runtimeValue, PropertyId);
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new WindowInteractionStateDesktopElementCondition(runtimeValue, PropertyId);
        }
    }
}

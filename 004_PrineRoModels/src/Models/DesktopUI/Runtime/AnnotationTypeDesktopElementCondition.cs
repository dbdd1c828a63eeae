using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using System.Windows.Automation;

namespace PrineRo.Models.Models.DesktopUI.Runtime
{
    /// <summary>
    /// Checks an annotation-type property of an element against a stored AnnotationTypeEnum.
    /// </summary>
    public class AnnotationTypeDesktopElementCondition : DesktopElementCondition<AnnotationTypeEnum>
    {
        public AnnotationTypeDesktopElementCondition(AnnotationTypeEnum runtimeValue, int propertyId) : base(runtimeValue, propertyId)
        {
        }

        protected override bool TryConvert(object value, out AnnotationTypeEnum result)
        {
            // A null or non-int annotation type id fails the conversion; Unknown only fills the out
            // parameter.
            if (!(value is int))
            {
                result = AnnotationTypeEnum.Unknown;
                return false;
            }

            // Unboxes to the int id, then casts by number, so AnnotationTypeEnum must keep the
            // same integers as the UI Automation ids.
            AnnotationTypeEnum convertedValue = (AnnotationTypeEnum)(int)value;
            return base.TryConvert(convertedValue, out result);
        }

        public override IDesktopElementCondition Upgrade(IDesktopConditionUpgrader upgrader)
        {
            // Returns an equal copy; the upgrader is not used.
            return new AnnotationTypeDesktopElementCondition(runtimeValue, PropertyId);
        }

        public override IDesktopElementCondition GetCopy()
        {
            return new AnnotationTypeDesktopElementCondition(runtimeValue, PropertyId);
        }
    }
}

using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Common.Helpers;
using PrineRo.Models.Models.DesktopUI.Runtime;
using System.Collections.Generic;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Matches an element by its annotation type. The stored text goes through the shared enum
    /// lookup, so it may hold field placeholders and any letter case.
    /// </summary>
    public class AnnotationTypeTypeDesktopStrategyExpression : BaseEnumDesktopStrategyExpression<AnnotationTypeEnum>
    {
        public AnnotationTypeTypeDesktopStrategyExpression() : base(AutomationTypeEnum.AnnotationType)
        {

        }

        public AnnotationTypeTypeDesktopStrategyExpression(int propertyId, string value) : base(propertyId, value, AutomationTypeEnum.AnnotationType)
        {

        }

        protected override IDesktopElementCondition GetRuntimeExpressionInternal(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            // If the resolved text names no member, this throws before a condition is built.
            return new AnnotationTypeDesktopElementCondition(GetRuntimeValue(fields), PropertyId);
        }
    }
}

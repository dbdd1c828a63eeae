using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using System.Windows;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// There is no runtime override: the Rect is compared as stored, and no placeholders apply.
    /// </summary>
    public class RectDesktopStrategyExpression : BaseDesktopStrategyExpression<Rect>
    {
        public RectDesktopStrategyExpression() : base(AutomationTypeEnum.Rect)
        {

        }

        public RectDesktopStrategyExpression(int propertyId, Rect value) : base(propertyId, value, AutomationTypeEnum.Rect)
        {

        }
    }
}

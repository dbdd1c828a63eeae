using System.Windows;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;


namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// There is no runtime override: the Point is compared as stored, and no placeholders apply.
    /// </summary>
    public class PointDesktopStrategyExpression : BaseDesktopStrategyExpression<Point>
    {
        public PointDesktopStrategyExpression() : base(AutomationTypeEnum.Point)
        {

        }

        public PointDesktopStrategyExpression(int propertyId, Point value) : base(propertyId, value, AutomationTypeEnum.Point)
        {

        }
    }
}

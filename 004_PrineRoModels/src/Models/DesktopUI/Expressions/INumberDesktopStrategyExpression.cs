using PrineRo.Common.Abstractions.DesktopUI;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// A marker for strategy expressions over numeric properties; it adds no members.
    /// </summary>
    public interface INumberDesktopStrategyExpression : IStrategyExpression
    {
    }
}

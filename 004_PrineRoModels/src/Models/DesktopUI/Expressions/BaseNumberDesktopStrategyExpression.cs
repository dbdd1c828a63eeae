using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Models.Constants;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// Numbers are kept as text so placeholders can be replaced before parsing. Condition selects
    /// the comparison applied at run time.
    /// </summary>
    public abstract class BaseNumberDesktopStrategyExpression : BaseDesktopStrategyExpression<string>, INumberDesktopStrategyExpression
    {
        public DesktopNumberConditionEnum Condition { get; set; }

        protected BaseNumberDesktopStrategyExpression(AutomationTypeEnum type) : base(type)
        {

        }

        protected BaseNumberDesktopStrategyExpression(int propertyId, string value, AutomationTypeEnum type, DesktopNumberConditionEnum condition) : base(propertyId, value, type)
        {
            this.Condition = condition;
        }
    }
}

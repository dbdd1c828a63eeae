namespace PrineRo.Models.Models.DesktopUI.Expressions.Window
{
    /// <summary>
    /// Wraps the expressions used to find a window. The array is stored as passed, without a copy.
    /// </summary>
    public class FindWindowCondition
    {
        public FindWindowCondition(FindWindowExpression[] expressions)
        {
            Expressions = expressions;
        }

        public FindWindowExpression[] Expressions { get; set; }
    }
}

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Argument kinds that the Arguments attribute on DesktopElementPatternMethod refers to; the
    /// order of values is positional, so append new kinds.
    /// </summary>
    public enum AutomationPatternMethodArgument
    {
        DockPosition,
        Integer,
        Double,
        String,
        ScrollAmount,
        WindowVisualState,
        SynchronizedInputType,
    }
}

namespace PrineRo.Models.BusinessModels.Execution.Constants
{
    /// <summary>
    /// Breaks the current iteration, the zero default, or all iterations.
    /// </summary>
    public enum BreakIterationType
    {
        Current = 0,

        AllIterations
    }
}

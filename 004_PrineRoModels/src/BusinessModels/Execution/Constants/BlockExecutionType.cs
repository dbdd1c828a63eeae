namespace PrineRo.Models.BusinessModels.Execution.Constants
{
    /// <summary>
    /// Default is zero, so an unset value runs the block normally.
    /// </summary>
    public enum BlockExecutionType
    {
        Default = 0,

        ContinueIteration,

        BreakIteration
    }
}

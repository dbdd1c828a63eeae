namespace PrineRo.Models.BusinessModels.Execution.Constants
{
    /// <summary>
    /// Default is zero; other values mark iteration, break or background results.
    /// </summary>
    public enum ExecutionResultType
    {
        Default = 0,

        Iteration,

        BreakIteration,

        Background
    }
}

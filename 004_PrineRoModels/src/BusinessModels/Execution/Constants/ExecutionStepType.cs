namespace PrineRo.Models.BusinessModels.Execution.Constants
{
    /// <summary>
    /// ProcessingInput is the zero default step.
    /// </summary>
    public enum ExecutionStepType
    {
        ProcessingInput = 0,

        ContinueExecution,

        BreakIteration
    }
}

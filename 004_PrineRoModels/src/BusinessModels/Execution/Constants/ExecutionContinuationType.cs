using System.Threading.Tasks;

namespace PrineRo.Models.BusinessModels.Execution.Constants
{
    /// <summary>
    /// Sequence is the zero default; Parallel is the other choice.
    /// </summary>
    public enum ExecutionContinuationType
    {
        Sequence  = 0,

        Parallel
    }
}

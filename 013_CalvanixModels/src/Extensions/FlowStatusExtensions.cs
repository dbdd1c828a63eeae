using PrineRo.Entities.Constants;
using PrineRo.Entities.Enums;

namespace Calvanix.Models.Extensions
{
    public static class FlowStatusExtensions
    {
        /// <summary>
        /// Cancelled and erroneous runs count as failed; statuses with no result yet give NA.
        /// The widget aggregation calls this on the stored runs' FlowStatusEnum and counts
        /// Inconclusive runs, which ModelsExtensions.ToAggregationStatus (over the old models'
        /// CaseStatusEnum) maps to NA.
        /// </summary>
        public static AggregationStatusEnum ToAggregationStatus(this FlowStatusEnum status)
        {
            switch (status)
            {
                case FlowStatusEnum.Failed:
                case FlowStatusEnum.Cancelled:
                case FlowStatusEnum.Error:
                    return AggregationStatusEnum.Failed;
                case FlowStatusEnum.Done:
                    return AggregationStatusEnum.Done;
                case FlowStatusEnum.Passed:
                    return AggregationStatusEnum.Passed;
                case FlowStatusEnum.Inconclusive:
                    return AggregationStatusEnum.Inconclusive;
                case FlowStatusEnum.Connecting:
                case FlowStatusEnum.Connected:
                case FlowStatusEnum.Running:
                    return AggregationStatusEnum.Running;
            }

            return AggregationStatusEnum.NA;
        }
    }
}

using PrineRo.Models.BusinessModels.Execution.Constants;
using PrineRo.Models.BusinessModels.Execution.Result;
using PrineRo.Models.Constants;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.BusinessModels.Abstractions
{
    /// <summary>
    /// A flow block; ParentBlockId is null for a block with no parent.
    /// </summary>
    public interface IBuildingBlockBusinessModel
    {
        Guid Id { get; }

        Guid? ParentBlockId { get; }
                
        BuildingBlockCategoryEnum Category { get; }

        BuildingBlockLogicalType LogicalType { get; }

        /// <summary>
        /// Read-only view; new properties go in through AddFlowProperty.
        /// </summary>
        IEnumerable<IFlowPropertyBusinessModel> FlowProperties { get; }

        void AddFlowProperty(IFlowPropertyBusinessModel flowProperty);

        /// <summary>
        /// The execution type tells the block to run normally, continue an iteration or break it.
        /// </summary>
        BuildingBlockExecutionResult Execute(AutomationRunItemStateBM state, BlockExecutionType executionType);
    }
}

using System.Collections.Generic;

namespace PrineRo.Models.BusinessModels.Abstractions
{
    /// <summary>
    /// Exposes a block's flow properties as a mutable list.
    /// </summary>
    public interface IBlockFlowPropertyBM
    {
        List<IFlowPropertyBusinessModel> FlowProperties { get; }
    }
}

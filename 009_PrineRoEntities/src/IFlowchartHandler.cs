using System;

namespace PrineRo.Entities
{
    /// <summary>
    /// An asset that owns a flowchart through FlowchartId.
    /// </summary>
    public interface IFlowchartHandler : IBaseAsset
    {
        Guid FlowchartId { get; set; }
    }
}

using System;
using System.Collections.Generic;

namespace PrineRo.Entities.CustomBlocks
{
    /// <summary>
    /// A sub-flow asset; FlowProperties are its template properties, saved apart from the row.
    /// </summary>
    public class SubFlowInfo : Asset, IFlowchartHandler
    {
        public Guid FlowchartId { get; set; }

        public List<FlowPropertyInfo> FlowProperties { get; set; }
    }
}

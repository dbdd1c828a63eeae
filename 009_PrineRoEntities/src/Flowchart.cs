using System.Collections.Generic;

namespace PrineRo.Entities
{
    public class Flowchart : SoftDeletableAsset
    {
        /// <summary>
        /// Task has the same value as Flow, so a Task chart reads back as Flow.
        /// </summary>
        public FlowchartType Type { get; set; }

        public double Hight { get; set; }

        public double Width { get; set; }

        public double XPosition { get; set; }

        public double YPosition { get; set; }

        public double ZoomFactor { get; set; }

        public List<BuildingBlockInfo> BuildingBlocks { get; set; }

        public List<FlowPropertyInfo> FlowProperties { get; set; }
    }
}

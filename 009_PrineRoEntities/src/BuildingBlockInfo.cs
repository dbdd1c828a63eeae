using System;
using Calvanix.Common.Constants;

namespace PrineRo.Entities
{
    /// <summary>
    /// One block placed on a flowchart; FlowchartId and TemplateId may be null.
    /// </summary>
    public class BuildingBlockInfo : BaseAsset
    {
        public Guid? FlowchartId { get; set; }

        public BuildingBlockEnum Type { get; set; }

        public string Title { get; set; }

        public Guid? TemplateId { get; set; }

        public double XPosition { get; set; }

        public double YPosition { get; set; }

        public double Width { get; set; }

        public bool IsExpanded { get; set; }
    }
}

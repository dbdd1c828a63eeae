using System;
using System.Collections.Generic;
using Calvanix.Common.Constants;
using PrineRo.Entities;
using PrineRo.Entities.LValues;

namespace Calvanix.Models.Models.Cases
{
    /// <summary>
    /// A flowchart as the editor creates it, before it is stored.
    /// </summary>
    public class FlowchartM
    {
        public Guid Id { get; set; }

        public double ZoomFactor { get; set; } = 100;

        public List<BuildingBlockInfo> BuildingBlocks { get; } = new List<BuildingBlockInfo>();

        public List<FlowPropertyInfo> FlowProperties { get; } = new List<FlowPropertyInfo>();

        /// <summary>
        /// Adds the entry block of a flow: an output header and the StartAction choice, "NoAction".
        /// </summary>
        public void InitializeStartBlock()
        {
            var block = new BuildingBlockInfo { Id = Guid.NewGuid(), FlowchartId = Id, Type = BuildingBlockEnum.Start, Title = "Start" };
            var action = new LTextEntity { Id = Guid.NewGuid(), Value = "NoAction" };
            BuildingBlocks.Add(block);
            FlowProperties.Add(new FlowPropertyInfo { Id = Guid.NewGuid(), ParentBuildingBlockId = block.Id, Type = FlowPropertyEnum.Header, Key = "Header" });
            FlowProperties.Add(new FlowPropertyInfo
            {
                Id = Guid.NewGuid(),
                ParentBuildingBlockId = block.Id,
                Type = FlowPropertyEnum.Dictionary,
                Key = "StartAction",
                LType = LValueEnum.Text,
                Value = action,
                ValueId = action.Id,
                SortOrder = 1
            });
        }
    }
}

using System;
using System.Collections.Generic;
using Calvanix.Common.Constants;
using PrineRo.Entities.LValues;

namespace PrineRo.Entities
{
    /// <summary>
    /// A property of a building block; Value and ConnectedTo are loaded and saved apart from the row.
    /// </summary>
    public class FlowPropertyInfo : BaseAsset
    {
        public Guid ParentBuildingBlockId { get; set; }

        public Guid? ParentFlowPropertyId { get; set; }

        public Guid? TemplateId { get; set; }

        public string Title { get; set; }

        public FlowPropertyEnum Type { get; set; }

        public string Key { get; set; }

        public LValueEnum LType { get; set; }

        public Guid? ValueId { get; set; }

        public int SortOrder { get; set; }

        public bool IsExpanded { get; set; }

        public LValueEntity Value { get; set; }

        public List<ConnectedPropertyInfo> ConnectedTo { get; set; }
    }
}

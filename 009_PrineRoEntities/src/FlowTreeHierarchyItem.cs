using System;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;

namespace PrineRo.Entities
{
    /// <summary>
    /// A node of the flow tree; Title, Description and Type come from its metadata row, PreviousSiblingId from its sort-order row.
    /// </summary>
    public class FlowTreeHierarchyItem : BaseAsset, IMetadataAssetHierarchy
    {
        public Guid? ParentId { get; set; }

        public Guid MetadataId { get; set; }

        public bool IsReferenced { get; set; }

        public DapperDateTimeOffset DateCreation { get; set; }

        public DapperDateTimeOffset DateModify { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public EnumAssetHierarchyType Type { get; set; }

        public Guid? PreviousSiblingId { get; set; }
    }
}

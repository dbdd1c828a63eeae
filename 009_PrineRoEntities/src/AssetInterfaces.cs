using System;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;

namespace PrineRo.Entities
{
    public interface IAssetEntity : IBaseAsset
    {
        string Title { get; set; }

        string Description { get; set; }
    }

    public interface IAssetTypedEntity : IAssetEntity
    {
        EnumAssetHierarchyType Type { get; set; }
    }

    public interface IBaseAssetHierarchy : IAssetEntity
    {
        /// <summary>
        /// Null means no parent. SortAndSave then relinks no siblings.
        /// </summary>
        Guid? ParentId { get; set; }

        /// <summary>
        /// Siblings form a chain through this id. Null marks the first child of the parent.
        /// </summary>
        Guid? PreviousSiblingId { get; set; }
    }

    public interface IAssetHierarchy : IBaseAssetHierarchy, IAssetTypedEntity
    {
        DapperDateTimeOffset DateCreation { get; set; }

        DapperDateTimeOffset DateModify { get; set; }
    }

    public interface IMetadataAssetHierarchy : IAssetHierarchy
    {
        Guid MetadataId { get; set; }
    }
}

using System;
using PrineRo.Entities.Enums;

namespace PrineRo.Entities
{
    /// <summary>
    /// A row returned by a subtree delete: the removed item with its metadata type.
    /// </summary>
    public class ItemMapperEntity
    {
        public Guid Id { get; set; }

        public Guid? ParentId { get; set; }

        public Guid MetadataId { get; set; }

        public EnumAssetHierarchyType Type { get; set; }
    }
}

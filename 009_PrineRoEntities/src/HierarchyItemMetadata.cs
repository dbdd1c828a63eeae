using PrineRo.Entities.Enums;

namespace PrineRo.Entities
{
    public class HierarchyItemMetadata : BaseAsset, IAssetTypedEntity
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public EnumAssetHierarchyType Type { get; set; }
    }
}

using PrineRo.Entities.Enums;

namespace PrineRo.Entities
{
    /// <summary>
    /// An asset whose Title, Description and Type are kept in its metadata row.
    /// </summary>
    public class Asset : SoftDeletableAsset, IAssetTypedEntity
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public EnumAssetHierarchyType Type { get; set; }
    }
}

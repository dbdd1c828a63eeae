using System;
using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.Enums;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IFlowTreeHierarchyEntityManager : IHierarchyEntityManager<FlowTreeHierarchyItem>
    {
        List<FlowTreeHierarchyItem> GetByMetadataId(Guid assetId);
        /// <summary>
        /// Returns the tree items whose metadata id is in the list; metadata with no item gives no
        /// result.
        /// </summary>
        List<FlowTreeHierarchyItem> GetByMetadataIds(List<Guid> assetIds);

        /// <summary>
        /// Returns the nearest ancestor of the given type.
        /// </summary>
        FlowTreeHierarchyItem GetAncestor(FlowTreeHierarchyItem asset, EnumAssetHierarchyType ancestorType);

        List<FlowTreeHierarchyItem> GetItemAndHisDescendants(Guid id);
        /// <summary>
        /// Returns the item together with every ancestor up to the root.
        /// </summary>
        List<FlowTreeHierarchyItem> GetItemAndHisAncestorsUpToRoot(Guid id);
        List<ItemMapperEntity> DeleteItemAndChilds(IReadOnlyList<FlowTreeHierarchyItem> items);

        List<FlowTreeHierarchyItem> GetEmptyFolders();

        List<AssetTitleInfo> GetAssetsTitleInfos();
    }
}

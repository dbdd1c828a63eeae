using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.Environments;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IEnvironmentHierarchyEntityManager : IHierarchyEntityManager<EnvironmentHierarchy>
    {
        /// <summary>
        /// Removes the items together with their descendants and returns the removed mappings.
        /// </summary>
        List<ItemMapperEntity> DeleteItemAndChilds(IReadOnlyList<EnvironmentHierarchy> items);

        List<AssetTitleInfo> GetAssetsTitleInfos();
    }
}

using System;
using System.Collections.Generic;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for tree-shaped assets, where each item has a parent id and a title.
    /// </summary>
    public interface IHierarchyEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : IBaseAssetHierarchy, new()
    {
        List<T> GetByParentId(Guid parentId);

        T GetFirstByMetadataId(Guid metadataId);

        /// <summary>
        /// Returns the path of the item as a string, built from its position in the tree.
        /// </summary>
        string GetHierarchyItemPath(Guid id);

        string GetHierarchyItemPathByInfoId(Guid id);
        /// <summary>
        /// Used to detect a sibling name clash before an item is added or renamed under the same
        /// parent.
        /// </summary>
        T GetFirstChildWithTheSameName(Guid parentId, string titleToFind);
    }
}

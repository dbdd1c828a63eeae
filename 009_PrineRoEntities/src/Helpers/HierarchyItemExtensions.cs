using System;

namespace PrineRo.Entities.Helpers
{
    public static class HierarchyItemExtensions
    {
        /// <summary>
        /// The parent id, or Guid.Empty for a root item.
        /// </summary>
        public static Guid GetParentId(this IBaseAssetHierarchy item)
        {
            return item.ParentId ?? Guid.Empty;
        }
    }
}

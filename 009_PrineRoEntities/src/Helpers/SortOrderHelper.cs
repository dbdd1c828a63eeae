using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities.Environments;

namespace PrineRo.Entities.Helpers
{
    /// <summary>
    /// Works on sibling lists chained by PreviousSiblingId: the first item has none, each next one points at the item before it.
    /// </summary>
    public static class SortOrderHelper
    {
        /// <summary>
        /// Orders the list in place along the chain from the first item; chains hanging from a missing sibling, then items no chain reaches, follow in their list order.
        /// </summary>
        public static void Sort<T>(List<T> items) where T : IBaseAssetHierarchy
        {
            var ids = new HashSet<Guid>(items.Select(e => e.Id));
            var next = items.Where(e => e.PreviousSiblingId.HasValue && ids.Contains(e.PreviousSiblingId.Value))
                            .GroupBy(e => e.PreviousSiblingId.Value)
                            .ToDictionary(e => e.Key, e => e.First());
            var sorted = new List<T>(items.Count);
            var visited = new HashSet<Guid>();
            var heads = items.Where(e => !e.PreviousSiblingId.HasValue)
                             .Concat(items.Where(e => e.PreviousSiblingId.HasValue && !ids.Contains(e.PreviousSiblingId.Value)));
            foreach (var head in heads)
            {
                for (var item = head; item != null && visited.Add(item.Id); item = next.TryGetValue(item.Id, out var n) ? n : default(T))
                {
                    sorted.Add(item);
                }
            }

            sorted.AddRange(items.Where(e => !visited.Contains(e.Id)));
            items.Clear();
            items.AddRange(sorted);
        }

        /// <summary>
        /// The sort order that puts the item after the last of its siblings (other than itself); an item without a parent gets none before it.
        /// </summary>
        public static TSortOrder CreateLastSortOrderByHierarchy<THierarchy, TSortOrder>(this THierarchy item, Func<Guid, List<THierarchy>> getByParentId)
            where THierarchy : IBaseAssetHierarchy
            where TSortOrder : SortOrder, new()
        {
            var sortOrder = new TSortOrder { Id = item.Id };
            if (item.ParentId.HasValue)
            {
                var siblings = (getByParentId(item.ParentId.Value) ?? new List<THierarchy>()).Where(e => e.Id != item.Id).ToList();
                Sort(siblings);
                sortOrder.PreviousSiblingId = siblings.Select(e => (Guid?)e.Id).LastOrDefault();
            }

            return sortOrder;
        }

        public static FlowTreeHierarchyItemSortOrder CreateLastSortOrderByHierarchy(this FlowTreeHierarchyItem item, Func<Guid, List<FlowTreeHierarchyItem>> getByParentId)
        {
            return CreateLastSortOrderByHierarchy<FlowTreeHierarchyItem, FlowTreeHierarchyItemSortOrder>(item, getByParentId);
        }

        public static EnvironmentHierarchySortOrder CreateLastSortOrderByHierarchy(this EnvironmentHierarchy item, Func<Guid, List<EnvironmentHierarchy>> getByParentId)
        {
            return CreateLastSortOrderByHierarchy<EnvironmentHierarchy, EnvironmentHierarchySortOrder>(item, getByParentId);
        }
    }
}

using System.Collections.Generic;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Helpers;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static partial class CloneHierarchyUnitOfWork
    {
        /// <summary>
        /// Stores the copied root item as the last child of its new parent and logs eventType for
        /// it. Returns the root's sort order and, when one moved, the sibling after it.
        /// </summary>
        private static List<SortOrder> CloneHierarchyItems<T, TSortOrder>(
            IDBWorkContext context,
            CloneHierarchyItemsMessage<T> message,
            AuditEventType eventType)
            where T : class, IAssetHierarchy, new()
            where TSortOrder : SortOrder, new()
        {
            var root = message.HierarchyItem;
            var hierarchyManager = DBContainer.GetManager<IHierarchyEntityManager<T>>(context.DBSession);
            var sortOrderManager = DBContainer.GetManager<ISortEntityManager<TSortOrder>>(context.DBSession);

            var sortOrder = root.CreateLastSortOrderByHierarchy<T, TSortOrder>(hierarchyManager.GetByParentId);
            root.PreviousSiblingId = sortOrder.PreviousSiblingId;
            hierarchyManager.Insert(root);
            var moved = sortOrderManager.InsertAndMoveNext(sortOrder, root, hierarchyManager.GetByParentId);
            context.GenerateLogItem(eventType, root.Id);

            var result = new List<SortOrder> { sortOrder };
            if (moved != null)
            {
                result.Add(moved);
            }
            return result;
        }
    }
}

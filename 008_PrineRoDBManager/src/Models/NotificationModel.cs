using System;
using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.Enums;

namespace PrineRo.DB.Manager.Models
{
    /// <summary>
    /// Collects the changes of one operation so listeners can be told in a single pass; every list
    /// starts empty, never null.
    /// </summary>
    public class NotificationModel<T> where T : IBaseAsset, new()
    {
        public NotificationModel()
        {
            SortOrderUpdatedList = new List<(Guid itemId, Guid? previousSiblingId)>();
            DeletedHierarchyItems = new List<T>();
            DeletedInfos = new List<(Guid id, EnumAssetHierarchyType type)>();
            Updated = new List<T>();
            AffectedFlowchartIds = new List<Guid>();
            ToNotify = new List<object>();
        }

        /// <summary>
        /// A null previousSiblingId marks an item that is first among its siblings.
        /// </summary>
        public List<(Guid itemId, Guid? previousSiblingId)> SortOrderUpdatedList { get; set; }

        public List<T> DeletedHierarchyItems { get; set; }

        public List<(Guid id, EnumAssetHierarchyType type)> DeletedInfos { get; set; }

        public List<T> Updated { get; set; }

        public List<Guid> AffectedFlowchartIds { get; set; }

        public List<object> ToNotify { get; set; }
    }
}

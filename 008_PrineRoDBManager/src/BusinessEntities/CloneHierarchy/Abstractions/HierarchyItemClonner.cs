using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.Abstractions
{
    /// <summary>
    /// Copies an asset and its descendants under a destination, giving each copied item a fresh id
    /// through a shared old-to-new id map.
    /// </summary>
    abstract class HierarchyItemClonner<THierarchy, TSortOrder> : IHierarchyItemClonner where THierarchy : IBaseAssetHierarchy, IAssetTypedEntity, new() where TSortOrder : SortOrder, new()
    {
        protected THierarchy hierarchyItem;
        protected THierarchy destination;
        protected IMainDBSession session;
        protected Guid requestId;
        protected CopyMode copyMode;
        protected Guid newHierarchyItemId;
        protected IHierarchyEntityManager<THierarchy> hierarchyManager;

        /// <summary>
        /// The map is seeded with the root and its parent before the other items, so references to
        /// them resolve to the new root id and the destination.
        /// </summary>
        protected ConcurrentDictionary<Guid, Guid> map = new ConcurrentDictionary<Guid, Guid>();

        protected List<THierarchy> hierarchyItems = new List<THierarchy>();
        protected List<TSortOrder> sortOrders = new List<TSortOrder>();

        public HierarchyItemClonner(IMainDBSession session, Guid requestId, THierarchy asset, Guid destinationAssetId, CopyMode copyMode, Guid newHierarchyItemId)
        {
            this.session = session;
            this.requestId = requestId;
            this.hierarchyItem = asset;
            this.copyMode = copyMode;
            this.newHierarchyItemId = newHierarchyItemId;
            Initialize(session, asset, destinationAssetId);
        }

        protected THierarchy GetHierarchyItem(Guid id)
        {
            return HierarchyUnitOfWork.GetHierarchyItem<THierarchy>(id, session);
        }

        void Initialize(IMainDBSession session, THierarchy asset, Guid destinationAssetId)
        {
            hierarchyManager = DBContainer.GetManager<IHierarchyEntityManager<THierarchy>>(session);
            // destination
            destination = GetHierarchyItem(destinationAssetId);
            if (destination == null)
            {
                throw new Exception();
            }
            // parent
            map.TryAdd(asset.Id, newHierarchyItemId);
            // ParentId must have a value here; a root asset without a parent throws when its Value
            // is read.
            map.TryAdd(asset.ParentId.Value, destinationAssetId);
        }

        /// <summary>
        /// The order matters: ids are remapped before the sort orders are read, so the sort orders
        /// carry the new ids and parents.
        /// </summary>
        public ICloneHierarchyItem Clone()
        {
            CollectItems();
            Remap();
            ExtractSortOrder();
            return CreatCloneInfo();
        }

        public IBaseMessage GetRestoreMessage()
        {
            CollectItems();
            return CreateRestoreInfo();
        }

        /// <summary>
        /// Only folders are walked; the result is depth-first with each parent before its children,
        /// and the root itself is left out.
        /// </summary>
        protected virtual IEnumerable<THierarchy> GetCloneChildItems(THierarchy hierarchyItem)
        {
            if (hierarchyItem.Type == Entities.Enums.EnumAssetHierarchyType.Folder)
            {
                foreach (var child in hierarchyManager.GetByParentId(hierarchyItem.Id))
                {
                    yield return child;
                    foreach (var item in GetCloneChildItems(child))
                    {
                        yield return item;
                    }
                }
            }
        }

        protected virtual void CollectItems()
        {
            hierarchyItems.AddRange(GetCloneChildItems(hierarchyItem));
        }

        void ExtractSortOrder()
        {
            sortOrders = hierarchyItems.Select(e => new TSortOrder() { Id = e.Id, PreviousSiblingId = e.PreviousSiblingId }).ToList();
        }

        protected abstract void Remap();
        protected abstract ICloneHierarchyItem CreatCloneInfo();
        /// <summary>
        /// Only revision cloners build a restore message; any other cloner throws
        /// NotSupportedException.
        /// </summary>
        protected virtual IBaseMessage CreateRestoreInfo()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Repeated calls with the same old id return the same new id, so every reference to one
        /// item ends up on one copy. The argument is evaluated eagerly, so a Guid is generated even
        /// when a mapping already exists.
        /// </summary>
        protected Guid GetNewId(Guid id)
        {
            return map.GetOrAdd(id, Guid.NewGuid());
        }
        protected Guid? GetNewId(Guid? id)
        {
            if (id.HasValue) return GetNewId(id.Value);
            return default(Guid?);
        }

        /// <summary>
        /// Unlike GetNewId, this never adds an entry; an unmapped id, such as a reference outside
        /// the copied tree, is returned unchanged.
        /// </summary>
        protected Guid GetMappedId(Guid id)
        {
            if (map.TryGetValue(id, out var result))
                return result;

            return id;
        }
        protected Guid? GetMappedId(Guid? id)
        {
            if (id.HasValue) return GetMappedId(id.Value);
            return default(Guid?);
        }
    }
}

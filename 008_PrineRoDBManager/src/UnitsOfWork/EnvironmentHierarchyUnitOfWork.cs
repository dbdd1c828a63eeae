using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Common.Extensions;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class EnvironmentHierarchyUnitOfWork
    {
        /// <summary>
        /// Creates the item as the last child of its parent, with its own metadata row, a sibling
        /// link and an audit entry.
        /// </summary>
        public static NotificationModel<EnvironmentHierarchy> Insert(EnvironmentHierarchy entity, IDBWorkContext context)
        {
            var session = context.DBSession;
            var metadataManager = DBContainer.GetManager<IBaseEntityManager<EnvironmentHierarchyItemMetadata>>(session);
            var entityManager = DBContainer.GetManager<IHierarchyEntityManager<EnvironmentHierarchy>>(session);
            var sortOrderManager = DBContainer.GetManager<ISortEntityManager<EnvironmentHierarchySortOrder>>(session);

            // The last sort order is computed before the insert so the new item links after the
            // current last sibling, not after itself.
            var lastSortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy(entity, entityManager.GetByParentId);
            var newMetadata = new EnvironmentHierarchyItemMetadata { Type = entity.Type, Title = entity.Title, Description = entity.Description };
            entity.IsReferenced = false;
            // The metadata Id is read before the metadata insert, so it must already be assigned
            // when the object is constructed.
            entity.MetadataId = newMetadata.Id;
            entity.PreviousSiblingId = lastSortOrder.PreviousSiblingId;

            metadataManager.Insert(newMetadata);
            entityManager.Insert(entity);
            // Only a sibling whose PreviousSiblingId changed is returned; when none is, the
            // notification carries null instead of an empty list.
            var updatedSort = sortOrderManager.InsertAndMoveNext(lastSortOrder, entity, entityManager.GetByParentId);

            context.GenerateLogItem(AuditEventType.ItemCreated, entity.Id);
            return new NotificationModel<EnvironmentHierarchy>
            {
                SortOrderUpdatedList = updatedSort != null ? new List<(Guid itemId, Guid? previousSiblingId)> { (updatedSort.Id, updatedSort.PreviousSiblingId) } : null,
            };
        }

        public static List<object> Update(EnvironmentHierarchy entity, IDBWorkContext context)
        {
            var db = context.DBSession;
            var metadataManager = DBContainer.GetManager<IBaseEntityManager<EnvironmentHierarchyItemMetadata>>(db);
            var manager = DBContainer.GetManager<IHierarchyEntityManager<EnvironmentHierarchy>>(db);

            var metadata = metadataManager.Get(entity.MetadataId);
            var entityOlder = manager.Get(entity.Id);
            // Title and description live in the metadata row; it is written only when one of them
            // differs.
            if (metadata.Title != entity.Title || metadata.Description != entity.Description)
            {
                metadata.Title = entity.Title;
                // A rename is audited only when the stored item's title changed, not on a
                // description-only edit.
                if (entityOlder.Title != entity.Title)
                {
                    var message = AuditLogMessages.GetHierarchyRenamedDescription(entityOlder.Title, entity.Title);
                    var type = AuditEventTypeGenerator.GetEventTypeByEnvironment(entity.ConnectionType, false);
                    context.GenerateLogItem(type, entity.Id, message);
                }
                metadata.Description = entity.Description;
                metadataManager.Update(metadata);
            }

            entity.DateModify = new DapperDateTimeOffset();
            // Only a move between two parents gets a path audit; a move to or from the root is
            // saved without one.
            if (entityOlder.ParentId != entity.ParentId)
            {
                if (entityOlder.ParentId.HasValue && entity.ParentId.HasValue)
                {
                    var type = AuditEventTypeGenerator.GetEventTypeByEnvironment(entity.ConnectionType, true);

                    // The old path is read before the update and the new path after it, so each
                    // reflects the matching parent.
                    var beforeMovePath = manager.GetHierarchyItemPath(entityOlder.ParentId.Value);
                    manager.Update(entity);
                    var afterMovePath = manager.GetHierarchyItemPath(entity.ParentId.Value);
                    var message = AuditLogMessages.GetHierarchyMoved(beforeMovePath, afterMovePath);

                    context.GenerateLogItem(type, entity.Id, message);
                }
                else
                {
                    manager.Update(entity);
                }
            }
            else
            {
                manager.Update(entity);
            }

            return new List<object> { entity };
        }

        /// <summary>
        /// Removes the item and its descendants, relinking the following sibling to the removed
        /// item's predecessor first.
        /// </summary>
        public static NotificationModel<EnvironmentHierarchy> Delete(EnvironmentHierarchy entity, IDBWorkContext context)
        {
            var session = context.DBSession;
            var entityManager = DBContainer.GetManager<IEnvironmentHierarchyEntityManager>(session);
            var sortOderManager = DBContainer.GetManager<ISortEntityManager<EnvironmentHierarchySortOrder>>(session);

            // The next sibling is relinked while the removed item's row still exists.
            var nextSortOrder = sortOderManager.UpdateNextEntitySortOrder(new EnvironmentHierarchySortOrder
            {
                Id = entity.Id,
                PreviousSiblingId = entity.PreviousSiblingId
            });

            var mapperEntities = entityManager.DeleteItemAndChilds(new List<EnvironmentHierarchy>() { entity });
            var deletedHierarchies = new List<EnvironmentHierarchy>();
            foreach (var mapperEntity in mapperEntities)
            {
                // Typed entries are environments and are removed through EnvironmentUnitOfWork;
                // the hierarchy items it updates are reported back.
                if (mapperEntity.Type != EnumAssetHierarchyType.None)
                {
                    deletedHierarchies.AddRange(EnvironmentUnitOfWork.Delete(context, mapperEntity.MetadataId).OfType<EnvironmentHierarchy>());
                }
            }

            // Untyped entries are plain folders and get only an ItemDeleted audit entry, keyed by
            // MetadataId.
            mapperEntities.Where(it => it.Type == EnumAssetHierarchyType.None).ForEach(it => context.GenerateLogItem(AuditEventType.ItemDeleted, it.MetadataId));

            return new NotificationModel<EnvironmentHierarchy>
            {
                SortOrderUpdatedList = nextSortOrder == null ? null : new List<(Guid ItemId, Guid? previousSiblingId)> { (nextSortOrder.Id, nextSortOrder.PreviousSiblingId) },
                Updated = deletedHierarchies,
                DeletedInfos = mapperEntities.Where(it => it.Type != EnumAssetHierarchyType.None).Select(it => (it.MetadataId, it.Type)).ToList()
            };
        }

        public static EnvironmentHierarchy CreateHierarchyItem(string title, string description, Guid parentId, EnumAssetHierarchyType type)
        {
            return new EnvironmentHierarchy
            {
                Title = title,
                Description = description,
                ParentId = parentId,
                Type = type
            };
        }
    }
}

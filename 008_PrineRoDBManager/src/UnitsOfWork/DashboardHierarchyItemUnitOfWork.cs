using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Common.Extensions;
using DBWorkContext = PrineRo.Base.DB.IDBWorkContext;
using DBSession = PrineRo.Base.DB.IDBSession;

namespace PrineRo.DB.Manager.UnitsOfWork
{ 
    public static class DashboardHierarchyItemUnitOfWork
    {
		public static NotificationModel<DashboardHierarchyItem> Insert(DashboardHierarchyItem entity, DBWorkContext context) 
		{
            var dashboardHierarchyItemMetadataEntityManager = DBContainer.GetManager<IBaseEntityManager<DashboardHierarchyItemMetadata>>(context.DBSession);
			var entityManager = DBContainer.GetManager<IDashboardHierarchyEntityManager>(context.DBSession);
            var dashboardHierarchyItemSortOrderEntityManager = DBContainer.GetManager<ISortEntityManager<DashboardHierarchyItemSortOrder>>(context.DBSession);

			var sortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy<DashboardHierarchyItem, DashboardHierarchyItemSortOrder>(entity, entityManager.GetByParentId);
            var dashboardHierarchyItemMetadata = new DashboardHierarchyItemMetadata()
            {
                Id = entity.MetadataId,
                Type = entity.Type,
                Title = entity.Title,
                Description = entity.Description
            };

            // The new item is appended after the current last sibling, so its previous-sibling
            // link must be set before the row is written.
            entity.PreviousSiblingId = sortOrder.PreviousSiblingId;

            // Metadata is inserted before the hierarchy row, which refers to it through
            // MetadataId.
            dashboardHierarchyItemMetadataEntityManager.Insert(dashboardHierarchyItemMetadata);
            entityManager.Insert(entity);

            // The returned sort order is the sibling whose link changed; null means no other
            // sibling needed updating.
            var newSortOrder = dashboardHierarchyItemSortOrderEntityManager.InsertAndMoveNext(sortOrder, entity, entityManager.GetByParentId);

            // Anything that is not a folder is logged as a dashboard creation.
            var entityTypeEvent = entity.Type == EnumAssetHierarchyType.Folder ? AuditEventType.FolderCreated : AuditEventType.DashboardCreated;
            context.GenerateLogItem(entityTypeEvent, entity.Id);

            var result = new NotificationModel<DashboardHierarchyItem>
            {
                SortOrderUpdatedList = newSortOrder == null ? null : new List<(Guid, Guid?)>() { (newSortOrder.Id, newSortOrder.PreviousSiblingId) },
            };

	        return result;
		}

		public static List<object> Update(DashboardHierarchyItem entity, DBWorkContext context) 
		{
			var dashboardHierarchyItemMetadataEntityManager = DBContainer.GetManager<IBaseEntityManager<DashboardHierarchyItemMetadata>>(context.DBSession);
			var entityManager = DBContainer.GetManager<IDashboardHierarchyEntityManager>(context.DBSession);			

			var metadata = dashboardHierarchyItemMetadataEntityManager.Get(entity.MetadataId);
			var hierarchyItem = entityManager.Get(entity.Id);

			if (metadata.Title != entity.Title || metadata.Description != entity.Description)
			{
				metadata.Title = entity.Title;
				// Compared against the stored hierarchy row, not the metadata, so a
				// description-only change writes no rename entry.
				if (hierarchyItem.Title != entity.Title)
				{
					var description = AuditLogMessages.GetHierarchyRenamedDescription(hierarchyItem.Title, entity.Title);
					// FolderRenamed is logged for dashboards as well as folders.
					context.GenerateLogItem(AuditEventType.FolderRenamed, entity.Id, description);
				}
				metadata.Description = entity.Description;
				dashboardHierarchyItemMetadataEntityManager.Update(metadata);
			}

			entity.DateModify = new Entities.BusinessEntities.DapperDateTimeOffset();

			if (hierarchyItem.ParentId != entity.ParentId)
			{
				// A move is audited only between two folders; moving to or from the root (null
				// parent) updates without a log entry.
				if (hierarchyItem.ParentId != null && entity.ParentId != null)
				{
					// The old path must be read before the update, because afterwards the stored
					// parent is already the new one.
					var oldPath = entityManager.GetHierarchyItemPath((Guid)hierarchyItem.ParentId);
					entityManager.Update(entity);
					var newPath = entityManager.GetHierarchyItemPath((Guid)entity.ParentId);
					var description = AuditLogMessages.GetHierarchyMoved(oldPath, newPath);
					context.GenerateLogItem(AuditEventType.FolderMoved, entity.Id, description);					
				}
				else
				{
					entityManager.Update(entity);
				}
			}
			else
			{
				entityManager.Update(entity);
			}

			return new List<object>() { entity };
		}

        public static NotificationModel<DashboardHierarchyItem> Delete(DashboardHierarchyItem entity, DBWorkContext context)
        {
			var entityManager = DBContainer.GetManager<IDashboardHierarchyEntityManager>(context.DBSession);
			var dashboardHierarchyItemSortOrderEntityManager = DBContainer.GetManager<ISortEntityManager<DashboardHierarchyItemSortOrder>>(context.DBSession);
			var sortOrder = new DashboardHierarchyItemSortOrder
            {
                Id = entity.Id,
		        PreviousSiblingId = entity.PreviousSiblingId
            };

			// Relinks the following sibling to this item's previous sibling before the item is
			// removed, so the sibling chain stays unbroken.
			var newSortOrder = dashboardHierarchyItemSortOrderEntityManager.UpdateNextEntitySortOrder(sortOrder);

            // Returns the item together with all of its descendants, so widgets and audit entries
            // cover the whole removed subtree.
            var removedEntities = entityManager.DeleteItemAndChilds(new List<DashboardHierarchyItem>() { entity });

            foreach(var removed in removedEntities)
            {
                WidgetUnitOfWork.DeleteByDashboadrId(context.DBSession, removed.MetadataId);
            }

			removedEntities.Where(it => it.Type == EnumAssetHierarchyType.Folder).
				ForEach(it => context.GenerateLogItem(AuditEventType.FolderDeleted, it.MetadataId));

			removedEntities.Where(it => it.Type == EnumAssetHierarchyType.Dashboard).
				ForEach(it => context.GenerateLogItem(AuditEventType.DashboardDeleted, it.MetadataId));

            var result = new NotificationModel<DashboardHierarchyItem>
            {
                DeletedInfos = removedEntities.Where(it => it.Type != EnumAssetHierarchyType.Folder).Select(it => (it.MetadataId, it.Type)).ToList(),
				SortOrderUpdatedList = newSortOrder == null ? null : new List<(Guid, Guid?)>() { (newSortOrder.Id, newSortOrder.PreviousSiblingId) }
			};

			return result;
        }

        public static void CopyAsReference
			(DBSession session, DashboardHierarchyItem hierarchyItem, Guid newHierarchyItemId, out DashboardHierarchyItemMetadata metadata, out DashboardHierarchyItem hierarchy, out DashboardHierarchyItemSortOrder sortOrder)
		{
			var dashboardHierarchyItemMetadataEntityManager = DBContainer.GetManager<IBaseEntityManager<DashboardHierarchyItemMetadata>>(session);
			var entityManager = DBContainer.GetManager<IDashboardHierarchyEntityManager>(session);
			var dashboardHierarchyItemSortOrderEntityManager = DBContainer.GetManager<ISortEntityManager<DashboardHierarchyItemSortOrder>>(session);

			// hierarchyItem itself is reused and mutated: after this call the caller's object
			// carries the new Id, IsReferenced and PreviousSiblingId.
			hierarchy = hierarchyItem;
			hierarchy.Id = newHierarchyItemId;
			// Computed after the Id change but from the same ParentId, so the copy is placed last
			// among the siblings of the source item.
			sortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy<DashboardHierarchyItem, DashboardHierarchyItemSortOrder>(hierarchyItem, entityManager.GetByParentId);
			metadata = new DashboardHierarchyItemMetadata { Type = hierarchy.Type, Title = hierarchy.Title, Description = hierarchy.Description };

			// Folders never get a metadata row here, and a dashboard whose metadata already exists
			// shares it, which is what makes the copy a reference.
			if (hierarchy.Type != EnumAssetHierarchyType.Folder && dashboardHierarchyItemMetadataEntityManager.Get(hierarchy.MetadataId) == null)
			{
				metadata.Id = hierarchy.MetadataId;

				dashboardHierarchyItemMetadataEntityManager.Insert(metadata);
			}

			hierarchy.IsReferenced = true;
			hierarchy.PreviousSiblingId = sortOrder.PreviousSiblingId;

			entityManager.Insert(hierarchy);

			dashboardHierarchyItemSortOrderEntityManager.Insert(sortOrder);
		}
	}
}

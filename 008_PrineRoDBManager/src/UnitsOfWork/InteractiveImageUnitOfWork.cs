using PrineRo.Common.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanix.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.Images;
using PrineRo.Entities.LValues;
using PrineRo.Entities.RevisionHistory;

namespace PrineRo.DB.Manager.UnitsOfWork
{
	/// <summary>
	/// Data-access steps for interactive images, their folder placement, revision tracking and
	/// audit logging.
	/// </summary>
	public static class InteractiveImageUnitOfWork
	{
		public static List<object> Insert(IDBWorkContext context, InteractiveImageInfo info, FlowTreeHierarchyItem hierarchyItem)
		{
			var metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
			var hierarchyManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
			var infoManager = DBContainer.GetManager<IBaseEntityManager<InteractiveImageInfo>>(context.DBSession);
			var sortOrderManager = DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);

			// A missing parent, or one that no longer exists, places the item in the root folder.
			if (hierarchyItem.ParentId == null || hierarchyManager.Get(hierarchyItem.ParentId.Value) == null)
			{
				hierarchyItem.ParentId = GlobalConstants.RootFolderId;
			}

			// The title is settled before it is copied into the info and metadata so all three
			// records carry the same name.
			AssetNameHelper.UpdateTitle(context.DBSession, hierarchyItem);

			info.Title = hierarchyItem.Title;
			// Computed before the item is inserted so the new item is placed after its current
			// last sibling.
			var sortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy(hierarchyItem, hierarchyManager.GetByParentId);

			// The metadata shares the info's id, which ties the hierarchy item to the image
			// record.
			var metadata = new HierarchyItemMetadata
			{
				Id = info.Id,
				Type = hierarchyItem.Type,
				Title = hierarchyItem.Title,
				Description = hierarchyItem.Description
			};
			hierarchyItem.IsReferenced = false;
			hierarchyItem.MetadataId = metadata.Id;
			hierarchyItem.PreviousSiblingId = sortOrder.PreviousSiblingId;

			// Insert order is info, metadata, hierarchy item, then sort order; the revision entry
			// is recorded right after the info insert.
			infoManager.Insert(info);
			context.RevisionInfo.AddAffected(RevisionHistoryInfoType.AddOrEdit, info.Id);
			metadataManager.Insert(metadata);
			hierarchyManager.Insert(hierarchyItem);
			sortOrderManager.Insert(sortOrder);

			context.GenerateLogItem(AuditEventType.InteractiveImageConfigurationModification, info.Id);
			return new List<object> { info, hierarchyItem };
		}

		internal static void Insert(FlowTreeHierarchyItem hierarchyItem, IDBWorkContext context)
		{
			var info = new InteractiveImageInfo
			{
				DateModify = hierarchyItem.DateModify,
				DateCreation = hierarchyItem.DateCreation,
				Title = hierarchyItem.Title,
				Description = hierarchyItem.Description,

			};

			Insert(context, info, hierarchyItem);
		}

		/// <summary>
		/// Loads the info stored under this id and gives it a new id so it can be inserted as a
		/// copy; returns null when nothing is stored.
		/// </summary>
		public static InteractiveImageInfo GetNewImageInfoByMetadataId(IDBSession session, Guid metadataId)
		{
			var info = DBContainer.GetManager<IBaseEntityManager<InteractiveImageInfo>>(session)
				.Get(metadataId);

			if (info != null)
			{
				info.Id = Guid.NewGuid();
			}

			return info;
		}

		public static List<T> GetImagesSources<T>(List<Guid> rawIdList) where T : ImageSource, new()
		{
			return DBSessionHelper.Media.Execute(session => GetImagesSources<T>(session, rawIdList));
		}

		static List<T> GetImagesSources<T>(IDBSession session, List<Guid> rawIdList) where T : ImageSource, new()
		{
			var manager = DBContainer.GetManager<MediaDBEntityManager<T>>(session);
			return manager.Get(rawIdList).ToList();
		}

		/// <summary>
		/// Affected flowcharts are collected before deletion, while the images can still be found.
		/// </summary>
		public static void Delete(IDBWorkContext context, List<Guid> assetIds, bool deleteUsage)
		{
			RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LImageEntity>(context, assetIds);

			var interactiveImageManager = DBContainer.GetManager<IBaseEntityManager<InteractiveImageInfo>>(context.DBSession);

			var deletedInteractiveImageInfoList = interactiveImageManager.Get(assetIds).ToList();
			interactiveImageManager.Delete(deletedInteractiveImageInfoList);

			if (deleteUsage)
			{
				// Usage is removed only for ids that were actually found and deleted, not for
				// every requested id.
				assetIds = deletedInteractiveImageInfoList.Select(e => e.Id).ToList();
				FlowPropertyUnitOfWork.DeleteUsageProperties<LImageEntity>(context.DBSession, assetIds);
			}
		}

		public static void InsertIntractiveImageInfoList(IDBWorkContext context, List<InteractiveImageInfo> interactiveImageInfoList)
		{
			// Revision and audit entries are recorded for every item before the batch insert.
			context.RevisionInfo.AddAffected(RevisionHistoryInfoType.AddOrEdit, interactiveImageInfoList);

			var interactiveImageManager = DBContainer.GetManager<IBaseEntityManager<InteractiveImageInfo>>(context.DBSession);
			interactiveImageInfoList.ForEach(it => context.GenerateLogItem(AuditEventType.InteractiveImageConfigurationModification, it.Id));
			interactiveImageManager.Insert(interactiveImageInfoList);
		}

		/// <summary>
		/// Records revision and audit entries, then updates the hierarchy info and returns its
		/// result.
		/// </summary>
		public static List<object> Update(InteractiveImageInfo entity, IDBWorkContext context)
		{
			context.RevisionInfo.AddAffected(RevisionHistoryInfoType.AddOrEdit, entity.Id);
			
			context.GenerateLogItem(AuditEventType.CommitImage, entity.Id);
			return FlowTreeHierarchyItemUnitOfWork.UpdateHierarchyInfo(entity, context.DBSession);
		}
	}
}

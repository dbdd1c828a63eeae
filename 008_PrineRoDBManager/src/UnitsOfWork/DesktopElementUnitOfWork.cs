using PrineRo.Common.Constants;
using Calvanix.Common.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.LValues;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork.Helpers;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;

namespace PrineRo.DB.Manager.UnitsOfWork
{
	public static class DesktopElementUnitOfWork
	{
		
		public static List<object> Insert(IDBWorkContext context, DesktopElementInfo info, FlowTreeHierarchyItem hierarchyItem)
		{
			var session = context.DBSession;
			context.RevisionInfo.AddAffected(RevisionHistoryInfoType.FlowNavigatorItems, info.Id);

			var hierarchyItemMetadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(session);
			var flowTreeHierarchyItemManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session);
			var desktopElementInfoManager = DBContainer.GetManager<IBaseEntityManager<DesktopElementInfo>>(session);
			var desktopElementInfoSortOrderManager = DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(session);
			var dynamicFieldManager = DBContainer.GetManager<IBaseEntityManager<DesktopDynamicFieldEntity>>(session);
			var desktopElementPatternMethodListManager = DBContainer.GetManager<IBaseEntityManager<DesktopElementPatternMethodEntity>>(session);

			// A missing or dangling parent sends the item to the root folder, so it never becomes
			// orphaned in the asset tree.
			if (!hierarchyItem.ParentId.HasValue || flowTreeHierarchyItemManager.Get(hierarchyItem.ParentId.Value) == null)
			{
				hierarchyItem.ParentId = GlobalConstants.RootFolderId;
			}
			// The hierarchy item's title is settled first, possibly made unique among its
			// siblings, then copied to the element so both carry the same name.
			AssetNameHelper.UpdateTitle(session, hierarchyItem, "");
			info.Title = hierarchyItem.Title;

			// The sort order is computed before the item is inserted, so the item itself is not
			// counted among its siblings. The new item goes last under its parent.
			var flowTreeHierarchyItemSortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy<FlowTreeHierarchyItem, FlowTreeHierarchyItemSortOrder>(hierarchyItem,
				flowTreeHierarchyItemManager.GetByParentId);

			var hierarchyItemMetadata = new HierarchyItemMetadata
			{
				Id = info.Id,
				Type = hierarchyItem.Type,
				Title = hierarchyItem.Title,
				Description = hierarchyItem.Description,
			};

			hierarchyItem.IsReferenced = false;
			// The metadata shares the element's Id, which links all three records together.
			hierarchyItem.MetadataId = hierarchyItemMetadata.Id;
			hierarchyItem.PreviousSiblingId = flowTreeHierarchyItemSortOrder.PreviousSiblingId;


			desktopElementInfoManager.Insert(info);
			hierarchyItemMetadataManager.Insert(hierarchyItemMetadata);
			flowTreeHierarchyItemManager.Insert(hierarchyItem);
			desktopElementInfoSortOrderManager.Insert(flowTreeHierarchyItemSortOrder);
			dynamicFieldManager.Insert(info.Fields);
			desktopElementPatternMethodListManager.Insert(info.SupportedMethods);

			if (info is DesktopElementInfoExtended extended)
			{
				var elementStrategyHolderManager = DBContainer.GetManager<IDesktopElementStrategyHolderManager>(session);
				elementStrategyHolderManager.Insert(extended.StrategyHolders);
			}

			context.GenerateLogItem(AuditEventType.ElementAdded, info.Id);

			// Both the element and its hierarchy item are returned so the caller can refresh them.
			return new List<object> { info, hierarchyItem };
		}

		public static T Get<T>(Guid elementId) where T : class
		{
			return DBSessionHelper.Main.Execute(session => Get(session, elementId)) as T;
		}

		public static List<T> Get<T>()
		{
			return DBSessionHelper.Main.Execute(session => Get(session)).OfType<T>().ToList();
		}

		public static List<T> Get<T>(List<Guid> elementIds)
		{
			return DBSessionHelper.Main.Execute(session => Get(session, elementIds)).OfType<T>().ToList();
		}

		public static List<DesktopElementInfo> GetExtended(List<Guid> elementIds)
		{
			return DBSessionHelper.Main.Execute(session => GetExtended(session, elementIds));
		}

		public static DesktopElementInfo Get(IDBSession session, Guid elementId)
		{
			// When the id is not found, the list is empty and null is returned.
			return Get(session, manager => manager.Get(elementId) is DesktopElementInfo found
				? new List<DesktopElementInfo> { found }
				: new List<DesktopElementInfo>()).FirstOrDefault();
		}

		public static List<DesktopElementInfo> Get(IDBSession session, List<Guid> elementIds)
		{
			return Get(session, manager => manager.Get(elementIds).ToList());
		}

		public static List<DesktopElementInfo> GetExtended(IDBSession session, List<Guid> elementIds)
		{
			return GetDesktopElementInfos(session, manager => manager.Get(elementIds).ToList(), getExtended: true);
		}

		public static List<DesktopElementInfo> Get(IDBSession session)
		{
			return Get(session, manager => manager.Get().ToList());
		}

		private static List<DesktopElementInfo> Get(IDBSession session, Func<IBaseEntityManager<DesktopElementInfo>, List<DesktopElementInfo>> getDesktopElement)
		{
			return GetDesktopElementInfos(session, getDesktopElement);
		}


		private static List<DesktopElementInfo> GetDesktopElementInfos(IDBSession session,
			Func<IBaseEntityManager<DesktopElementInfo>, List<DesktopElementInfo>> getDesktopElement, bool getExtended = false)
		{
			var desktopInfoManager = DBContainer.GetManager<IBaseEntityManager<DesktopElementInfo>>(session);
			var infoList = getDesktopElement(desktopInfoManager);

			if (!infoList.Any())
				return new List<DesktopElementInfo>();

			var ids = infoList.Select(e => e.Id).ToList();


			var dynamicFieldManager = DBContainer.GetManager<IElementItemEntityManager<DesktopDynamicFieldEntity>>(session);
			var patternMethodManager =
				DBContainer.GetManager<IElementItemEntityManager<DesktopElementPatternMethodEntity>>(session);

			var dynamicFieldsDct = dynamicFieldManager.GetByBlockIds(ids).GroupBy(e => e.ElementId).ToDictionary(e => e.Key, e => e.ToList());
			var desktopElementPatternMethodDct = patternMethodManager.GetByBlockIds(ids).GroupBy(e => e.ElementId)
					.ToDictionary(e => e.Key, e => e.ToList());
				
			// When getExtended is false, the helper returns the plain infos. Otherwise it returns
			// extended instances plus a selector that attaches their strategy holders. Either way
			// the loop below works on what it returns, not on infoList.
			var (desktopElementInfoList, setStrategySatisfy) =
				StrategyOwnerUnitOfWorkHelper.GetCastEntitiesAndStrategySelector<
					DesktopElementInfo, 
					DesktopElementInfoExtended, 
					DesktopStrategyHolder>(DBContainer.GetManager<IDesktopElementStrategyHolderManager>(session),
					getExtended, ids, infoList);

			foreach (var desktopElementInfo in desktopElementInfoList)
			{
				// An element with no stored fields gets an empty list, never null, so callers can
				// enumerate Fields without a check.
				desktopElementInfo.Fields = dynamicFieldsDct.TryGetValue(desktopElementInfo.Id, out var tempFields) ? tempFields : new List<DesktopDynamicFieldEntity>();

				// SupportedMethods is assigned only when rows exist. With none, it keeps whatever
				// value the loaded entity already had.
				if (desktopElementPatternMethodDct.TryGetValue(desktopElementInfo.Id, out var tempMethodsParameter))
				{
					desktopElementInfo.SupportedMethods = tempMethodsParameter;
				}
				setStrategySatisfy(desktopElementInfo);
			}

			return desktopElementInfoList;
		}


		public static void Delete(IDBWorkContext context, List<Guid> assetIds, bool deleteUsage)
		{
			var session = context.DBSession;
			// Affected flowcharts are gathered first, while the elements and their usages can
			// still be found.
			RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LDesktopElementEntity>(context, assetIds);

			var desktopElementInfoManager = DBContainer.GetManager<IBaseEntityManager<DesktopElementInfo>>(session);
			var elementList = Get(session, assetIds);
			// The ids are narrowed to elements that really exist, so usage cleanup below runs only
			// for those.
			assetIds = elementList.Select(e => e.Id).ToList();


			var elementPatternMethodManager =
				DBContainer.GetManager<IElementItemEntityManager<DesktopElementPatternMethodEntity>>(session);
			var dynamicFieldManager = DBContainer.GetManager<IElementItemEntityManager<DesktopDynamicFieldEntity>>(session);

			desktopElementInfoManager.Delete(elementList);

			// The null filters let elements that were loaded without fields or methods pass
			// through without throwing.
			var mlist = elementList.Where(e => e.SupportedMethods != null).SelectMany(e => e.SupportedMethods)
				.ToList();
			var flist = elementList.Where(e => e.Fields != null).SelectMany(e => e.Fields).ToList();

			elementPatternMethodManager.Delete(mlist);

			dynamicFieldManager.Delete(flist);

			if (deleteUsage)
			{
				FlowPropertyUnitOfWork.DeleteUsageBlockProperties<LDesktopElementEntity>(session, assetIds);
			}
		}

		public static List<object> Update(IDBWorkContext context, DesktopElementInfo entity)
		{
			var session = context.DBSession;

			var fieldIdList = entity.Fields.Select(e => e.Id).ToList();

			var (addedFields, removedFields, changedFields) = UpdateElementItemEntities(entity.Id, session, entity.Fields);

			var flowPropertyInfoManager = DBContainer.GetManager<IFlowpropertyEntityManager>(session);
			// Flow properties that point at removed fields are looked up before any deletion. Once
			// UpdateElementItemEntities has run, only their TemplateId still links them to a field
			// that no longer exists.
			var removedFlowPropertyInfoByDesktopFields = flowPropertyInfoManager.GetByTemplateIds(
				removedFields.Select(e => e.Id).ToList());

			UpdateDesktopElementPatternMethodEntity(entity, session);

			var flowpropertyInfos = flowPropertyInfoManager.GetByTemplateIds(
				changedFields.Select(e => e.Id).ToList());

			// This builds one new property for each pair of existing block property and added
			// field. For example, 3 usages of this element in flows and 2 added fields give 6
			// inserts. If the element is used nowhere, no property is built.
			var updatedFlowpropertyInfos = flowPropertyInfoManager.GetBlockPropertyByLValueInfo<LDesktopElementEntity>(entity.Id)
				.SelectMany(_ => addedFields.Select(__ => new FlowPropertyInfo
				{
					SortOrder = fieldIdList.IndexOf(__.Id),
					Key = __.Title,
					Title = __.Title,
					Type = FlowPropertyEnum.Element,
					LType = LValueEnum.LDesktopElement,
					ParentBuildingBlockId = _.ParentBuildingBlockId,
					ParentFlowPropertyId = _.Id,
					TemplateId = __.Id,
				})).ToList();

			context.RevisionInfo.AddAffected(RevisionHistoryInfoType.FlowNavigatorItems, entity.Id);

			// Affected flowcharts are collected only when some flow property will be inserted,
			// renamed or deleted. A change to the title, methods or strategies alone marks just
			// the navigator item.
			if (updatedFlowpropertyInfos.Count > 0 || flowpropertyInfos.Count > 0 || removedFlowPropertyInfoByDesktopFields.Count > 0)
			{
				RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LDesktopElementEntity>(context, entity.Id);
			}
			foreach (var flowPropertyInfo in flowpropertyInfos)
			{
				// First cannot fail here because flowpropertyInfos was fetched by the Ids of
				// changedFields.
				var changedField = changedFields.First(e => e.Id == flowPropertyInfo.TemplateId);
				flowPropertyInfo.Title = changedField.Title;
				flowPropertyInfo.Key = flowPropertyInfo.Title;
				flowPropertyInfo.SortOrder = fieldIdList.IndexOf(changedField.Id);
				flowPropertyInfoManager.Update(flowPropertyInfo);
			}

			FlowPropertyUnitOfWork.Delete(session, removedFlowPropertyInfoByDesktopFields);

			flowPropertyInfoManager.Insert(updatedFlowpropertyInfos);

			if (entity is DesktopElementInfoExtended extended)
			{
				var desktopElementStrategyHolderManager = DBContainer.GetManager<IDesktopElementStrategyHolderManager>(session);
				// Strategy holders are replaced as a whole set for this element. Deleting them
				// first keeps a second save from writing the same holders twice.
				desktopElementStrategyHolderManager.DeleteByElementIds(new[] { extended.Id });
				desktopElementStrategyHolderManager.Insert(extended.StrategyHolders);
			}

			context.GenerateLogItem(AuditEventType.ElementUpdateInfo, entity.Id);

			return FlowTreeHierarchyItemUnitOfWork.UpdateHierarchyInfo(entity, session);
		}

		private static (List<T> addedFields, List<T> removedFields, List<T> changedFields) UpdateElementItemEntities<T>(Guid entityId, IDBSession session, List<T> newFields)
			where T : DynamicFieldEntity, new()
		{
			var elementItemManager = DBContainer.GetManager<IElementItemEntityManager<T>>(session);
			var oldFields = elementItemManager.GetByBlockId(entityId);

			var changedFields = newFields.Where(_ => oldFields.Any(__ => _.Id == __.Id && _.Title != __.Title))
				.ToList();

			var removedFields = oldFields.Where(e => !newFields.Select(__ => __.Id).Contains(e.Id)).ToList();
			var addedFields = newFields.Where(e => !oldFields.Select(__ => __.Id).Contains(e.Id)).ToList();

			elementItemManager.Delete(oldFields);
			elementItemManager.Insert(newFields);

			return (addedFields, removedFields, changedFields);
		}

		private static void UpdateDesktopElementPatternMethodEntity(DesktopElementInfo entity,
			IDBSession session)
		{
			var patternMethodManager = DBContainer.GetManager<IElementItemEntityManager<DesktopElementPatternMethodEntity>>(session);
			var oldItems = patternMethodManager.GetByBlockId(entity.Id);

			patternMethodManager.Delete(oldItems);
			patternMethodManager.Insert(entity.SupportedMethods);
		}

		/// <summary>
		/// Import method
		/// </summary>
		public static void InsertDesktopInfoList(IDBWorkContext context, List<DesktopElementInfo> desktopInfoList)
		{
			var session = context.DBSession;
			context.RevisionInfo.AddAffected(RevisionHistoryInfoType.FlowNavigatorItems, desktopInfoList);
			
			InsertDesktopInfoList(session, desktopInfoList);

			desktopInfoList.ForEach(it =>
			{
				context.GenerateLogItem(AuditEventType.ElementAdded, it.Id);
			});
		}

		/// <summary>
		/// Import method
		/// </summary>
		public static void InsertDesktopInfoList(IDBSession session, List<DesktopElementInfo> desktopInfoList)
		{
			var desktopElementInfoManager = DBContainer.GetManager<IBaseEntityManager<DesktopElementInfo>>(session);
			var dynamicFieldManager = DBContainer.GetManager<IBaseEntityManager<DesktopDynamicFieldEntity>>(session);
			var elementPatternMethodManager = DBContainer.GetManager<IBaseEntityManager<DesktopElementPatternMethodEntity>>(session);
			var desktopElementStrategyHolderManager = DBContainer.GetManager<IDesktopElementStrategyHolderManager>(session);

			// This is a bulk insert with no hierarchy item, sort order or title handling, so the
			// caller must supply items that are already placed in the tree.
			var flist = desktopInfoList.Where(e => e.Fields != null).SelectMany(e => e.Fields).ToList();
			var mlist = desktopInfoList.Where(e => e.SupportedMethods != null).SelectMany(e => e.SupportedMethods).ToList();
			// StrategyHolders is not null-filtered here, unlike Fields and SupportedMethods above.
			var strategy = desktopInfoList.OfType<DesktopElementInfoExtended>().SelectMany(elementInfo => elementInfo.StrategyHolders).ToList();

			desktopElementInfoManager.Insert(desktopInfoList);
			dynamicFieldManager.Insert(flist);
			elementPatternMethodManager.Insert(mlist);
			desktopElementStrategyHolderManager.Insert(strategy);
		}

		public static List<DesktopStrategyHolder> GetUnloadedStrategiesHolders(IDBSession session, Guid elementId,
			Guid[] loadedIds)
		{
			var manager = DBContainer.GetManager<IDesktopElementStrategyHolderManager>(session);
			var res = manager.GetUnloaded(elementId, loadedIds);
			return res;
		}
	}
}

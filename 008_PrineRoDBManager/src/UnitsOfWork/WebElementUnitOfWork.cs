using PrineRo.Common.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanix.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.DB.Manager.UnitsOfWork.Helpers;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.LValues;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.DB.Manager.UnitsOfWork
{
	/// <summary>
	/// Data access for web elements: insert, load, update and delete, keeping fields, locator
	/// strategies, tree position, usage in flows, revision history and audit in step.
	/// </summary>
	public class WebElementUnitOfWork
	{
		public static List<object> Insert(IDBWorkContext context, WebElementInfo info, FlowTreeHierarchyItem hierarchyItem)
		{
			context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Bank, info.Id);
			var metadataManager = DBContainer.GetManager<IBaseEntityManager<HierarchyItemMetadata>>(context.DBSession);
			var hierarchyItemManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(context.DBSession);
			var elementInfoManager = DBContainer.GetManager<IBaseEntityManager<WebElementInfo>>(context.DBSession);
			var dynamicFieldManager = DBContainer.GetManager<IBaseEntityManager<WebDynamicFieldEntity>>(context.DBSession);
			var sortOrderManager = DBContainer.GetManager<ISortEntityManager<FlowTreeHierarchyItemSortOrder>>(context.DBSession);
			// A missing parent, or one that no longer exists, puts the item under the root folder.
			if (!hierarchyItem.ParentId.HasValue || hierarchyItemManager.Get(hierarchyItem.ParentId.Value) == null)
			{
				hierarchyItem.ParentId = GlobalConstants.RootFolderId;
			}
			// The helper may change the title, so the element takes the title from the hierarchy
			// item afterwards.
			AssetNameHelper.UpdateTitle(context.DBSession, hierarchyItem);
			info.Title = hierarchyItem.Title;
			// Places the new item after its last sibling under the chosen parent.
			var hierarchyItemSortOrder = hierarchyItem.CreateLastSortOrderByHierarchy<FlowTreeHierarchyItem, FlowTreeHierarchyItemSortOrder>(hierarchyItemManager.GetByParentId);
			// Metadata shares the element's Id, and the hierarchy item links to it by that Id.
			var metadata = new HierarchyItemMetadata
			{
				Id = info.Id,
				Type = hierarchyItem.Type,
				Title = hierarchyItem.Title,
				Description = hierarchyItem.Description
			};
			hierarchyItem.IsReferenced = false;
			hierarchyItem.MetadataId = metadata.Id;
			hierarchyItem.PreviousSiblingId = hierarchyItemSortOrder.PreviousSiblingId;
			elementInfoManager.Insert(info);
			dynamicFieldManager.Insert(info.Fields);
			metadataManager.Insert(metadata);
			hierarchyItemManager.Insert(hierarchyItem);
			sortOrderManager.Insert(hierarchyItemSortOrder);

			// Only the extended type carries strategy holders to store.
			if (info is WebElementInfoExtended)
			{
				DBContainer.GetManager<IWebElementStrategyHolderManager>(context.DBSession)
					.Insert(((WebElementInfoExtended)info).StrategyHolders);
			}
			context.GenerateLogItem(AuditEventType.WebElementInsert, info.Id);
		
			return new List<object> { info, hierarchyItem };
		}

		/// <summary>
		/// Null when the element is not found or is not of type T.
		/// </summary>
		public static T Get<T>(Guid elementId) where T : class
		{
			return DBSessionHelper.Main
				.Execute(session => Get(session, elementId))
				as T;
		}

		/// <summary>
		/// Elements not of type T are dropped, not reported.
		/// </summary>
		public static List<T> Get<T>()
		{
			return DBSessionHelper.Main.Execute(Get)
				.OfType<T>()
				.ToList();
		}

		public static List<T> Get<T>(List<Guid> elementIds)
		{
			return DBSessionHelper
				.Main
				.Execute(session => Get(session, elementIds))
				.OfType<T>()
				.ToList();
		}

		public static List<WebElementInfo> GetExtended(List<Guid> elementIds)
		{
			return DBSessionHelper.Main.Execute(session => GetExtended(session, elementIds));
		}

		public static WebElementInfo Get(IDBSession session, Guid elementId)
		{
			return Get(session, manager => new List<WebElementInfo> { manager.Get(elementId) }.Where(e => e != null).ToList())
				.FirstOrDefault();
		}

		public static List<WebElementInfo> GetExtended(IDBSession session, List<Guid> elementIds)
		{
			return Get(session, manager => manager.Get(elementIds).ToList(), true);
		}

		public static List<WebElementInfo> Get(IDBSession session, List<Guid> elementIds, bool getExtended = false)
		{
			return Get(session, manager => manager.Get(elementIds).ToList(), getExtended);
		}

		public static List<WebElementInfo> Get(IDBSession session)
		{
			return Get(session, manager => manager.Get().ToList());
		}

		private static List<WebElementInfo> Get(IDBSession session, Func<IBaseEntityManager<WebElementInfo>, List<WebElementInfo>> getWebElements, bool getExtended = false)
		{
			return GetWebElementInfos(session, getWebElements, getExtended);
		}

		private static List<WebElementInfo> GetWebElementInfos(IDBSession session, Func<IBaseEntityManager<WebElementInfo>, List<WebElementInfo>> getWebElements, bool getExtended = false)
		{
			var elementInfoManager = DBContainer.GetManager<IBaseEntityManager<WebElementInfo>>(session);

			var webElements = getWebElements(elementInfoManager);

			// With no elements there is nothing to enrich, and the return is a fresh empty list.
			if (!webElements.Any())
			{
				return new List<WebElementInfo>();
			}

			var blockIds = webElements.Select(e => e.Id).ToList();

			var fieldItemDictionary = DBContainer.GetManager<IElementItemEntityManager<WebDynamicFieldEntity>>(session)
				.GetByBlockIds(blockIds)
				.GroupBy(e => e.ElementId)
				.ToDictionary(e => e.Key, e => e.ToList());

			// Returns the elements to fill, cast to the extended type when getExtended is set,
			// plus a callback that attaches each one's strategy holders.
			var entitiesAndSelector = StrategyOwnerUnitOfWorkHelper.GetCastEntitiesAndStrategySelector<WebElementInfo, WebElementInfoExtended, WebStrategyHolder>(
				DBContainer.GetManager<IWebElementStrategyHolderManager>(session),
				getExtended, 
				blockIds, 
				webElements);

			var completeWithFields = entitiesAndSelector.castedEntities;
			var setElement = entitiesAndSelector.strategySelector;

			foreach (var element in completeWithFields)
			{
				// Elements with no stored fields keep whatever Fields they were loaded with.
				if (fieldItemDictionary.TryGetValue(element.Id, out var fields))
				{
					element.Fields = fields;
				}
				setElement(element);
			}

			return completeWithFields;
		}


		public static void Delete(IDBWorkContext context, List<Guid> assetIds, bool deleteUsage)
		{
			RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LWebElementEntity>(context, assetIds);

			var elementInfoManager = DBContainer.GetManager<IBaseEntityManager<WebElementInfo>>(context.DBSession);

			// Only elements that exist are loaded, so assetIds is narrowed to those before usages
			// are removed. Revision collection above still got the ids as passed in.
			var elementInfos = Get(context.DBSession, assetIds);
			assetIds = elementInfos.Select(e => e.Id).ToList();
			var fieldItemManager = DBContainer.GetManager<IElementItemEntityManager<WebDynamicFieldEntity>>(context.DBSession);

			elementInfoManager.Delete(elementInfos);
			// Elements loaded without fields add nothing here.
			var fieldEntitys  = elementInfos.Where(e => e.Fields != null).SelectMany(e => e.Fields).ToList();
			fieldItemManager.Delete(fieldEntitys);

			if (deleteUsage)
			{
				// When deleteUsage is set, removes the block properties that refer to these
				// elements in flows.
				FlowPropertyUnitOfWork.DeleteUsageBlockProperties<LWebElementEntity>(context.DBSession, assetIds);
			}
		}

		public static List<object> Update(IDBWorkContext context, WebElementInfo entity)
		{
			// Field positions in this list become the SortOrder of the flow properties below.
			var fieldIdList = entity.Fields.Select(e => e.Id).ToList();

			var elementItemEntityList = UpdateElementItemEntities(entity.Id, context.DBSession, entity.Fields);
			var addedFields = elementItemEntityList.addedFields;
			var removedFields = elementItemEntityList.removedFields;
			var updatedFields = elementItemEntityList.updatedFields;
			var flowpropertyManager = DBContainer.GetManager<IFlowpropertyEntityManager>(context.DBSession);
			var removedBlockProperties = flowpropertyManager.GetByTemplateIds(removedFields.Select(e => e.Id).ToList());
			var updatedBlockProperties = flowpropertyManager.GetByTemplateIds(updatedFields.Select(e => e.Id).ToList());
			// For every existing flow usage of this element, adds one property per newly added
			// field. Example: 2 usages and 3 added fields give 6 new properties. SortOrder is the
			// field's position in entity.Fields, so it follows the order the caller sent.
			var insertBlockProperties = flowpropertyManager.GetBlockPropertyByLValueInfo<LWebElementEntity>(entity.Id)
				.SelectMany(_ => addedFields.Select(__ => new FlowPropertyInfo
				{
					Key = __.Title,
					Title = __.Title,
					Type = FlowPropertyEnum.ElementField,
					LType = LValueEnum.Element,
					ParentBuildingBlockId = _.ParentBuildingBlockId,
					ParentFlowPropertyId = _.Id,
					SortOrder = fieldIdList.IndexOf(__.Id),
					TemplateId = __.Id
				}))
				.ToList();

			context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Bank, entity.Id);

			// Affected flowcharts are gathered for revision history only when some flow property
			// is added, changed or removed.
			if ((insertBlockProperties.Count > 0) || updatedBlockProperties.Count > 0 || removedBlockProperties.Count > 0)
			{
				RevisionHistoryCollectInfoUnitOfWork.CollectRevisionHistoryAffectedFlowcharts<LWebElementEntity>(context, entity.Id);
			}

			FlowPropertyUnitOfWork.Delete(context.DBSession, removedBlockProperties);
			foreach (var flowPropertyInfo in updatedBlockProperties)
			{
				// Cannot miss, because updatedBlockProperties were loaded by the Ids of
				// updatedFields.
				var dynamicField = updatedFields.First(e => e.Id == flowPropertyInfo.TemplateId);
				flowPropertyInfo.Title = dynamicField.Title;
				// The key follows the renamed title so flows refer to the field by its new name.
				flowPropertyInfo.Key = flowPropertyInfo.Title;
				flowPropertyInfo.SortOrder = fieldIdList.IndexOf(dynamicField.Id);
				flowpropertyManager.Update(flowPropertyInfo);
			}
			flowpropertyManager.Insert(insertBlockProperties);
			if (entity is WebElementInfoExtended)
			{
				var webStrategyHolderManager = DBContainer.GetManager<IWebElementStrategyHolderManager>(context.DBSession);

				// Strategy holders are replaced wholesale. Existing rows are dropped first so the
				// insert cannot duplicate them.
				webStrategyHolderManager.DeleteByElementIds(new[] { ((WebElementInfoExtended)entity).Id });
				webStrategyHolderManager.Insert(((WebElementInfoExtended)entity).StrategyHolders);
			}

			context.GenerateLogItem(AuditEventType.WebElementUpdate, entity.Id);

			return FlowTreeHierarchyItemUnitOfWork.UpdateHierarchyInfo(entity, context.DBSession);
		}

		/// <summary>
		/// Replaces every stored field of the element with newFields (delete all, then insert all).
		/// The three lists are worked out against the old rows before the replace. "Updated" means
		/// same Id with a changed Title only. Other field changes are not reported.
		/// </summary>
		private static (List<T> addedFields, List<T> removedFields, List<T> updatedFields) UpdateElementItemEntities<T>(Guid entityId
			, IDBSession session
			, List<T> newFields)
			where T : DynamicFieldEntity, new()
		{
			var elementItemManager = DBContainer.GetManager<IElementItemEntityManager<T>>(session);

			var oldFields = elementItemManager.GetByBlockId(entityId);

			var updatedFields =
				newFields.Where(_ => oldFields.Any(__ => _.Id == __.Id && _.Title != __.Title))
					.ToList();
			var removedFields = oldFields.Where(e => newFields.Select(__ => __.Id).Contains(e.Id) == false)
				.ToList();
			var addedFields = newFields.Where(e => oldFields.Select(__ => __.Id).Contains(e.Id) == false)
				.ToList();
			elementItemManager.Delete(oldFields);
			elementItemManager.Insert(newFields);

			return (addedFields, removedFields, updatedFields);
		}

		/// <summary>
		/// Marks the elements for revision history and writes one audit entry per element after
		/// storing them.
		/// </summary>
		public static void InsertWebInfoList(IDBWorkContext context, List<WebElementInfo> webInfoList)
		{
			context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Bank, webInfoList);

			InsertWebInfoList(context.DBSession, webInfoList);
			webInfoList.ForEach(it => context.GenerateLogItem(AuditEventType.WebElementInsert, it.Id));
		}

		public static void InsertWebInfoList(IDBSession session, List<WebElementInfo> webInfoList)
		{
			var elementInfoManager = DBContainer.GetManager<IBaseEntityManager<WebElementInfo>>(session);
			var elementItemManager = DBContainer.GetManager<IBaseEntityManager<WebDynamicFieldEntity>>(session);
			var webStrategyHolderManager = DBContainer.GetManager<IWebElementStrategyHolderManager>(session);

			// Elements with null Fields are skipped; only extended elements contribute strategy
			// holders.
			var fieldList = webInfoList.Where(e => e.Fields != null)
				.SelectMany(e => e.Fields)
				.ToList();

			var strategyList = webInfoList.OfType<WebElementInfoExtended>()
				.SelectMany(elementInfo => elementInfo.StrategyHolders)
				.ToList();

			elementItemManager.Insert(fieldList);
			elementInfoManager.Insert(webInfoList);
			webStrategyHolderManager.Insert(strategyList);
		}

		/// <summary>
		/// Returns the element's strategy holders whose ids are not in loadedIds.
		/// </summary>
		public static List<WebStrategyHolder> GetUnloadedStrategiesHolders(IDBSession session, Guid elementId, Guid[] loadedIds)
		{
			return DBContainer.GetManager<IWebElementStrategyHolderManager>(session).GetUnloaded(elementId, loadedIds);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Linq;

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.DB.Manager.UnitsOfWork.AutomationRuns;
using PrineRo.DB.Manager.UnitsOfWork.Licensing;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;
using PrineRo.DB.Manager.UnitsOfWork.Users;
using PrineRo.Entities;
using PrineRo.Entities.API;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Entities.AutomationRuns.Keyframes;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Images;
using PrineRo.Entities.LValues;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.Settings;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;
using PrineRo.Entities.Audit;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Reports;
using PrineRo.Entities.Schedules;
using Calvanix.Models.Models.Activation;

using Akka.Event;

namespace PrineRo.DB.Manager.UnitsOfWork
{
	public static class UnitOfWorkFactory
	{
		/// <summary>
		/// Bulk insert. The specialised handlers are used only when the list is not null and the
		/// session is an IMainDBSession. Any other session type, and a null list, goes to the
		/// generic entity manager for T.
		/// </summary>
		public static void Insert<T>(IDBWorkContext context, List<T> list)
			where T : IBaseAsset, new()
		{
			if ((list != null) && (context.DBSession is IMainDBSession))
			{
				// Matching is on the exact closed list type. A List<T> whose T is a base or
				// derived type of these cases falls through to the generic manager.
				switch (list)
				{
					case List<Flowchart> l:
						FlowchartUnitOfWork.Insert(l, context);
						return;

					case List<SubFlowInfo> l:
						SubFlowUnitOfWork.InsertSubFlowsData(context, l);
						return;

					case List<WebElementInfo> l:
						WebElementUnitOfWork.InsertWebInfoList(context, l);
						return;

					case List<DesktopElementInfo> l:
						DesktopElementUnitOfWork.InsertDesktopInfoList(context, l);
						return;

					case List<InteractiveImageInfo> l:
						InteractiveImageUnitOfWork.InsertIntractiveImageInfoList(context, l);
						return;

					case List<ImageCollectionInfo> l:
						CollectionUnitOfWork.InsertImageCollectionInfoList(context, l);
						return;

					case List<DataFileInfo> l:
						DataFileUnitOfWork.InsertDataFileInfoList(context, l);
						return;
				}
			}

			context.DBSession.GetManager<IBaseEntityManager<T>>().Insert(list);
		}

		/// <summary>
		/// Single-asset insert. Only the hierarchy cases return a notification; every other case
		/// returns null, so callers must check the result for null.
		/// </summary>
		public static NotificationModel<T> Insert<T>(T asset, IDBWorkContext context)
			where T : IBaseAsset, new()
		{
			switch (asset)
			{
				case ScheduleHierarchy e:
					ScheduleUnitOfWork.Insert(e, context.DBSession);
					break;

				case FlowTreeHierarchyItem e:
					// The `as` cast gives a non-null result only when T is exactly the handler's
					// item type. If T is a base type, the cast yields null even though the insert
					// has already happened.
					return FlowTreeHierarchyItemUnitOfWork.InsertHierarchy(e, context) as NotificationModel<T>;

				case DashboardHierarchyItem e:
					return DashboardHierarchyItemUnitOfWork.Insert(e, context) as NotificationModel<T>;

				case EnvironmentHierarchy e:
					return EnvironmentHierarchyUnitOfWork.Insert(e, context) as NotificationModel<T>;

				case ReportHierarchy e:
					return ReportHierarchyUnitOfWork.Insert(e, context) as NotificationModel<T>;

				case WidgetFullInfo e:
					WidgetUnitOfWork.Insert(e, context);
					break;

				case AutomationRunModel e:
					AutomationRunItemUnitOfWork.InsertRun(e, context.DBSession);
					break;

				case AutomationRunItemModel e:
					AutomationRunItemUnitOfWork.InsertRunItemModel(e, context.DBSession);
					break;

				// A case must come before any case for a type it derives from, or the compiler
				// rejects it as unreachable. Keep this keyframe case ahead of the general keyframe
				// case below whenever that relation holds.
				case ScreenshotAutomationRunItemKeyframeModel e:
					ScreenshotAutomationRunItemKeyframeUnitOfWork.Insert(e, context.DBSession);
					break;

				case AutomationRunItemKeyframeModel e:
					AutomationRunItemKeyframeUnitOfWork.Insert(e, context.DBSession);
					break;

				case AutomationRun e:
					AutomationRunUnitOfWork.Insert(e, context.DBSession);
					break;

				// The original asset is passed rather than the pattern variable e. The final true
				// is passed to the settings handler both here and in Update.
				case BaseSettingsAsset e:
					SettingsUnitOfWork.Save(asset, context, true);
					break;

				case LeapUserInfo e:
					UsersUnitOfWork.Insert(e, context);
					break;

				case AccessTokenInfo e:
					TokenUnitOfWork.InsertAccessToken(e, context);
					break;

				case AuditLogItem e:
					AuditLogItemsUnitOfWork.Insert(e, context.DBSession);
					break;

				case EnvironmentUsageInfo e:
					EnvironmentUsageInfoUnitOfWork.Insert(e, context.DBSession);
					break;

				// Types without a specialised handler are stored through the common handler on the
				// raw session, and nothing is returned.
				default:
					CommonUnitOfWork.Insert(asset, context.DBSession);
					break;
			}

			return null;
		}

		/// <summary>
		/// Bulk import of a flow tree. attachToItem may be null. The returned tuple carries the
		/// notification and the inserted flows and sub-flows.
		/// </summary>
		public static (NotificationModel<FlowTreeHierarchyItem> notificationModel, FlowInfo[], SubFlowInfo[]) InsertFlowTreeHierarchyItemList(List<FlowTreeHierarchyItem> flowHItems, IDBWorkContext context, Guid? attachToItem, HashSet<Guid> existingParentItemsWithCollision) => ImportExportUnitOfWork.InsertFlowTreeHierarchyItemList(flowHItems, context, attachToItem, existingParentItemsWithCollision);

		/// <summary>
		/// Only image, web and desktop items can be put in a collection; any other type throws
		/// NotImplementedException. Each asset type is paired with its own nesting-item type.
		/// </summary>
		public static void InsertCollectionItem<T>(IDBWorkContext context, T asset, Guid collectionId)
			where T : Asset, new()
		{
			switch (asset)
			{
				case InteractiveImageInfo e:
					CollectionUnitOfWork.InsertItem<InteractiveImageInfo, ImageCollectionNestingItem>(context, e, collectionId);
					break;

				case WebElementInfo e:
					CollectionUnitOfWork.InsertItem<WebElementInfo, WebCollectionNestingItem>(context, e, collectionId);
					break;

				case DesktopElementInfo e:
					CollectionUnitOfWork.InsertItem<DesktopElementInfo, DesktopCollectionNestingItem>(context, e, collectionId);
					break;

				default: throw new NotImplementedException();
			}
		}

		/// <summary>
		/// The nesting-item type selects the collection type, the asset type and the link entity
		/// used for removal. These four must stay matched in each case.
		/// </summary>
		public static Asset RemoveCollectionItem<T>(T asset, IDBWorkContext context)
			where T : CollectionNestingItem
		{
			switch (asset)
			{
				case ImageCollectionNestingItem e:
					return CollectionUnitOfWork.RemoveItem<ImageCollectionInfo, InteractiveImageInfo, ImageCollectionNestingItem, LImageCollectionItemEntity>(e, context);
				case WebCollectionNestingItem e:
					return CollectionUnitOfWork.RemoveItem<WebCollectionInfo, WebElementInfo, WebCollectionNestingItem, LWebCollectionItemEntity>(e, context);
				case DesktopCollectionNestingItem e:
					return CollectionUnitOfWork.RemoveItem<DesktopCollectionInfo, DesktopElementInfo, DesktopCollectionNestingItem, LDesktopCollectionItemEntity>(e, context);
				default: throw new NotImplementedException();
			}
		}
		/// <summary>
		/// assetItem is converted with `as`, so an item that does not match the collection kind
		/// reaches the handler as null instead of failing here.
		/// </summary>
		public static List<BaseAsset> CreateCollectionItem<TCollection, TAssetItem>(TCollection collection, TAssetItem assetItem, Guid parentId, IDBWorkContext context)
			where TCollection : CollectionInfo, new()
			where TAssetItem : Asset, new()
		{
			switch (collection)
			{
				case ImageCollectionInfo e:
					return CollectionUnitOfWork.CreateCollection<ImageCollectionInfo, InteractiveImageInfo, ImageCollectionNestingItem>(e, assetItem as InteractiveImageInfo, parentId, context);
				case WebCollectionInfo e:
					return CollectionUnitOfWork.CreateCollection<WebCollectionInfo, WebElementInfo, WebCollectionNestingItem>(e, assetItem as WebElementInfo, parentId, context);
				case DesktopCollectionInfo e:
					return CollectionUnitOfWork.CreateCollection<DesktopCollectionInfo, DesktopElementInfo, DesktopCollectionNestingItem>(e, assetItem as DesktopElementInfo, parentId, context);
				default: throw new NotImplementedException();
			}
		}

		/// <summary>
		/// Most assets get a flow-tree hierarchy item under parentId before insertion. Environments
		/// get an environment hierarchy item built from the asset's title, description and type.
		/// Schedules receive parentId directly, while reports and the fallback ignore it.
		/// </summary>
		public static List<object> InsertHierarchyInfo<T>(T asset, Guid parentId, IDBWorkContext context)
			where T : Asset, new()
		{
			switch (asset)
			{
				case FlowInfo e:
					return FlowUnitOfWork.Insert(e, FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(asset, parentId), context);
				case SubFlowInfo e:
					return SubFlowUnitOfWork.Insert(e, FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(asset, parentId), context);
				case WebElementInfo e:
					return WebElementUnitOfWork.Insert(context, e, FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(asset, parentId));
				case DesktopElementInfo e:
					return DesktopElementUnitOfWork.Insert(context, e, FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(asset, parentId));
				case InteractiveImageInfo e:
					return InteractiveImageUnitOfWork.Insert(context, e, FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(asset, parentId));
				case DataFileInfo e:
					return DataFileUnitOfWork.Insert(context, e, FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(asset, parentId));
				case ImageCollectionInfo e:
					return CollectionUnitOfWork.Insert(e, FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(asset, parentId), context);
				case EnvironmentInfo e:
					// The trailing true is passed through to the environment handler unchanged.
					return EnvironmentUnitOfWork.Insert(context, e, EnvironmentHierarchyUnitOfWork.CreateHierarchyItem(asset.Title, asset.Description, parentId, asset.Type), true);
				case ScheduleFullInfo e:
					return ScheduleUnitOfWork.Insert(e, parentId, context);
				case ReportFullInfo e:
					return ReportUnitOfWork.Insert(e, context);
				default:
					return CommonUnitOfWork.Insert(asset, context.DBSession);
			}
		}

		/// <summary>
		/// NotificationModel should always be created when something is deleted, because of KeyframeAsset migrations!
		/// I don't want non-lazy unsafe methods that return nulls in the way, because they are not always checked in the caller context
		/// </summary>
		public static NotificationModel<T> Delete<T>(T asset, IDBWorkContext context)
			where T : IBaseAsset, new()
		{
			switch (asset)
			{
				// Cases that break fall through to an empty notification at the end, so this
				// method never returns null from those paths. The specialised `as` casts can still
				// yield null when T is not exactly the matched type.
				case FlowTreeHierarchyItem e:
					return FlowTreeHierarchyItemUnitOfWork.Delete(e, context) as NotificationModel<T>;

				case AutomationRunModel e:
					AutomationRunItemUnitOfWork.DeleteRun(e, context.DBSession);
					break;

				case AutomationRunItemModel e:
					AutomationRunItemUnitOfWork.DeleteRunItem(e, context.DBSession);
					break;

				case ScreenshotAutomationRunItemKeyframeModel e:
					ScreenshotAutomationRunItemKeyframeUnitOfWork.Delete(e, context.DBSession);
					break;

				case AutomationRunItemKeyframeModel e:
					AutomationRunItemKeyframeUnitOfWork.Delete(e, context.DBSession);
					break;

				case EnvironmentHierarchy e:
					return EnvironmentHierarchyUnitOfWork.Delete(e, context) as NotificationModel<T>;

				case DashboardHierarchyItem e:
					return DashboardHierarchyItemUnitOfWork.Delete(e, context) as NotificationModel<T>;

				// WidgetFullInfo is tested before Widget. Any Widget that is not a WidgetFullInfo
				// is deliberately skipped and nothing is deleted.
				case WidgetFullInfo e:
					return WidgetUnitOfWork.Delete(e, context) as NotificationModel<T>;

				case Widget _:
					break;

				case ReportHierarchy e:
					return ReportUnitOfWork.Delete(e, context) as NotificationModel<T>;

				case AccessTokenInfo e:
					TokenUnitOfWork.DeleteAccessToken(e, context);
					break;

				case LicenseTokenInfo e:
					return TokenUnitOfWork.DeleteLicenseToken(e, context, (count, editor) => EnvironmentUnitOfWork.UpdateAllAgentsAfterLicenseDeleted(context, count)) as NotificationModel<T>;

				case ScheduleHierarchy e:
					return ScheduleUnitOfWork.Delete(e, context) as NotificationModel<T>;

				// Any type not matched above is removed by the common handler on the raw session.
				default:
					CommonUnitOfWork.Delete(asset, context.DBSession);
					break;
			}
			return new NotificationModel<T>();
		}

		/// <summary>
		/// Every branch returns the handler's list unchanged. The report full info and the report
		/// hierarchy both go to ReportUnitOfWork, through different overloads.
		/// </summary>
		public static List<object> Update<T>(T asset, IDBWorkContext context)
			where T : class, IBaseAsset, new()
		{
			switch (asset)
			{
				case FlowInfo e:
					return FlowUnitOfWork.Update(e, context);
				case DesktopElementInfo e:
					return DesktopElementUnitOfWork.Update(context, e);
				case WebElementInfo e:
					return WebElementUnitOfWork.Update(context, e);
				case InteractiveImageInfo e:
					return InteractiveImageUnitOfWork.Update(e, context);
				case SubFlowInfo e:
					return SubFlowUnitOfWork.Update(context, e);
				case ImageCollectionInfo e:
					return CollectionUnitOfWork.Update(e, context);
				case ScheduleFullInfo e:
					return ScheduleUnitOfWork.Update(e, context);
				case FlowTreeHierarchyItem e:
					return FlowTreeHierarchyItemUnitOfWork.Update(e, context);
				case ReportFullInfo e:
					return ReportUnitOfWork.Update(e, context);
				case ReportHierarchy e:
					return ReportUnitOfWork.Update(e, context);
				case WidgetFullInfo e:
					return WidgetUnitOfWork.Update(e, context);
				case ScreenshotAutomationRunItemKeyframeModel e:
					return ScreenshotAutomationRunItemKeyframeUnitOfWork.Update(e, context.DBSession);
				case AutomationRunModel e:
					return AutomationRunItemUnitOfWork.UpdateRun(e, context.DBSession);
				case AutomationRunItemModel e:
					return AutomationRunItemUnitOfWork.UpdateRunItem(e, context.DBSession);
				case AutomationRunItemKeyframeModel e:
					return AutomationRunItemKeyframeUnitOfWork.Update(e, context.DBSession);
				case EnvironmentHierarchy e:
					return EnvironmentHierarchyUnitOfWork.Update(e, context);
				case EnvironmentInfo e:
					return EnvironmentUnitOfWork.UpdateHierarchyInfo(e, context);
				case DashboardHierarchyItem e:
					return DashboardHierarchyItemUnitOfWork.Update(e, context);
				// The original asset is passed rather than e, which matches the Insert path.
				case BaseSettingsAsset e:
					return SettingsUnitOfWork.Save(asset, context, true);
				case LeapUserInfo e:
					return UsersUnitOfWork.Update(e, context);
				case AccessTokenInfo e:
					return TokenUnitOfWork.UpdateAccessToken(e, context);
				default:
					return CommonUnitOfWork.Update(asset, context.DBSession);
			}
		}

		/// <summary>
		/// Dispatch is by exact type equality, so a subclass of a listed type falls to the common
		/// handler. Environment types are the exception and are matched by assignability. A result
		/// that is not T becomes null through `as`.
		/// </summary>
		public static T Get<T>(Guid id)
			where T : class, IBaseAsset, new()
		{
			Type t = typeof(T);

			if (t == schedule)
				return ScheduleUnitOfWork.Get(id) as T;
			else if (t == reportFullInfo)
				return ReportUnitOfWork.Get(id) as T;
			else if (t == widget)
				return WidgetUnitOfWork.Get(id) as T;
			else if (t == automationRun)
				return AutomationRunItemUnitOfWork.GetAutomationRun(id) as T;
			else if (t == automationRunItem)
				return AutomationRunItemUnitOfWork.GetRunItem(id) as T;
			else if (t == automationRunItemKeyframe)
				return AutomationRunItemKeyframeUnitOfWork.Get(id) as T;
			else if (t == screenshotRunItemKeyframe)
				return ScreenshotAutomationRunItemKeyframeUnitOfWork.Get(id) as T;
			else if (t == environmentApiInfo)
				return ApiUnitOfWork.GetEnvironmentApiInfo(id, true) as T;
			else if (environment.IsAssignableFrom(t))
				return EnvironmentUnitOfWork.Get<T>(id);
			else if (t == imageCollection)
				return CollectionUnitOfWork.Get<ImageCollectionInfo, ImageCollectionNestingItem>(id) as T;
			else if (t == flowchart)
				return FlowchartUnitOfWork.Get(id) as T;
			else if (t == subFlowInfo)
				return SubFlowUnitOfWork.Get<T>(id);
			else if (t == desktopElementInfo)
				return DesktopElementUnitOfWork.Get<T>(id);
			else if (t == webElementInfo)
				return WebElementUnitOfWork.Get<T>(id);
			else if (t == scheduleApiInfo)
				return GetScheduleApiInfo<T>(id);
			else
				return CommonUnitOfWork.Get<T>(id);
		}

		/// <summary>
		/// Several run and keyframe types return null here instead of an empty sequence, so callers
		/// must check before enumerating. Each environment subtype is read from its own set, while
		/// EnvironmentInfo itself goes to the common handler.
		/// </summary>
		public static IEnumerable<T> Get<T>()
			where T : IBaseAsset, new()
		{
			Type t = typeof(T);

			if (t == agent)
				return EnvironmentUnitOfWork.Get<EnvironmentAgent>().OfType<T>();
			else if (t == grid)
				return EnvironmentUnitOfWork.Get<EnvironmentGrid>().OfType<T>();
			else if (t == sauceLab)
				return EnvironmentUnitOfWork.Get<EnvironmentSauceLab>().OfType<T>();
			else if (t == gridlastic)
				return EnvironmentUnitOfWork.Get<EnvironmentGridlastic>().OfType<T>();
			else if (t == browserStack)
				return EnvironmentUnitOfWork.Get<EnvironmentBrowserStack>().OfType<T>();
			else if (t == schedule)
				return ScheduleUnitOfWork.Get<T>();
			else if (t == reportFullInfo)
				return ReportUnitOfWork.Get<T>();
			else if (t == imageCollection)
				return CollectionUnitOfWork.Get<ImageCollectionInfo, ImageCollectionNestingItem>().OfType<T>();
			else if (t == widget)
				return WidgetUnitOfWork.Get<T>();
			else if (t == automationRun)
				return null;
			else if (t == automationRunItem)
				return AutomationRunItemUnitOfWork.GetRunItems() as IEnumerable<T>;
			else if (t == automationRunItemKeyframe)
				return null;
			else if (t == pointKeyframe)
				return null;
			else if (t == rectKeyframe)
				return null;
			else if (t == screenshotRunItemKeyframe)
				return null;
			else if (t == leapGroupInfo)
				return GroupUnitOfWork.GetGroups() as IEnumerable<T>;
			else if (t == accessTokenInfo)
				return TokenUnitOfWork.GetAccessTokens() as IEnumerable<T>;
			else if (t == licenseTokenInfo)
				return TokenUnitOfWork.GetLicenseTokens() as IEnumerable<T>;
			else if (t == subFlowInfo)
				return SubFlowUnitOfWork.Get<T>();
			else if (t == flowchart)
				return FlowchartUnitOfWork.Get<T>();
			else if (t == desktopElementInfo)
				return DesktopElementUnitOfWork.Get<T>();
			else if (t == webElementInfo)
				return WebElementUnitOfWork.Get<T>();
			else if (t == auditLog)
				return AuditLogItemsUnitOfWork.Get(null) as IEnumerable<T>;
			else if (t == scheduleApiInfo)
				return GetScheduleApiInfos<T>();
			else if (t == environmentApiInfo)
				return ApiUnitOfWork.GetAllEnvironmentApiInfos(true) as T[];
			else
				return CommonUnitOfWork.Get<T>();
		}

		/// <summary>
		/// Schedules and the run and keyframe types return null, not an empty sequence. The
		/// environment API info check must precede the environment assignability test if that type
		/// derives from EnvironmentInfo.
		/// </summary>
		public static IEnumerable<T> Get<T>(List<Guid> ids)
			where T : BaseAsset, new()
		{
			Type t = typeof(T);

			if (t == schedule)
				return null;
			else if (t == imageCollection)
				return CollectionUnitOfWork.Get<ImageCollectionInfo, ImageCollectionNestingItem>(ids).OfType<T>();
			else if (t == environmentApiInfo)
				return ApiUnitOfWork.GetEnvironmentApiInfos(ids, true).OfType<T>();
			else if (environment.IsAssignableFrom(t))
				return EnvironmentUnitOfWork.Get<T>(ids);
			else if (t == automationRun)
				return null;
			else if (t == automationRunItem)
				return null;
			else if (t == automationRunItemKeyframe)
				return null;
			else if (t == pointKeyframe)
				return null;
			else if (t == rectKeyframe)
				return null;
			else if (t == screenshotRunItemKeyframe)
				return null;
			else if (t == subFlowInfo)
				return SubFlowUnitOfWork.Get<T>(ids);
			else if (t == flowchart)
				return FlowchartUnitOfWork.Get<T>(ids);
			else if (t == desktopElementInfo)
				return DesktopElementUnitOfWork.Get<T>(ids);
			else if (t == webElementInfo)
				return WebElementUnitOfWork.Get<T>(ids);
			else if (t == scheduleApiInfo)
				return ids.Select(GetScheduleApiInfo<T>).ToArray();
			else
				return CommonUnitOfWork.Get<T>(ids);
		}

		/// <summary>
		/// Only the listed child types are filtered by the parent id. For any other type the id is
		/// ignored and every row of T is returned.
		/// </summary>
		public static IEnumerable<T> GetAllByForeignKey<T>(Guid id)
			where T : IBaseAsset, new()
		{
			Type t = typeof(T);

			if (t == scheduleEnvironment)
				return ScheduleUnitOfWork.GetScheduleEnvironments<T>(id);
			else if (t == scheduleCase)
				return ScheduleUnitOfWork.GetScheduleCases<T>(id);
			else if (t == scheduleAction)
				return ScheduleUnitOfWork.GetScheduleActions<T>(id);
			else if (t == scheduleVariable)
				return ScheduleUnitOfWork.GetScheduleVariables<T>(id);
			else if (t == automationRunItemKeyframe)
				return AutomationRunItemUnitOfWork.GetKeyframesByAutomationRunItemId(id) as IEnumerable<T>;
			else
				return CommonUnitOfWork.Get<T>();
		}

		/// <summary>
		/// The argument order is reordered for the sub-flow handler, which puts the context first
		/// and the flowchart last.
		/// </summary>
		public static void InsertSubflow(SubFlowInfo assetItem, Flowchart flowchart, FlowTreeHierarchyItem hierarchyItem, IDBWorkContext context) => SubFlowUnitOfWork.Insert(context, assetItem, hierarchyItem, flowchart);

		/// <summary>
		/// Returns the moved hierarchy items, a list of ids, and pairs of hierarchy item id and its
		/// new value, which may be null.
		/// </summary>
		public static (FlowTreeHierarchyItem[], List<Guid>, List<(Guid hierarchyItemId, Guid? newValue)>) MoveSubflowUsedItems(Flowchart flowchart, FlowTreeHierarchyItem hierarchyItem, IDBWorkContext context) => SubFlowUnitOfWork.MoveUsedItems(context, hierarchyItem, flowchart);

		public static List<object> GetExportObjects(List<Guid> hierarchyItemIds) => ImportExportUnitOfWork.GetExportObjects(hierarchyItemIds);

		public static List<T> GetImagesSources<T>(List<Guid> rawIds) where T : ImageSource, new() => InteractiveImageUnitOfWork.GetImagesSources<T>(rawIds);

		public static List<DataFileSource> GetFileSources(List<Guid> rawIds) => DataFileUnitOfWork.GetDataFiles(rawIds);

		#region API

		/// <summary>
		/// One lookup per schedule id. The `as` cast gives null when T is not the type the handler
		/// returns.
		/// </summary>
		private static T GetScheduleApiInfo<T>(Guid scheduleId)
			where T : class => ApiUnitOfWork.GetScheduleApiInfo(scheduleId) as T;

		/// <summary>
		/// Produces one element per id in the same order, including null entries, and issues one
		/// lookup per id.
		/// </summary>
		public static T[] GetScheduleApiInfos<T>(List<Guid> scheduleIds)
			where T : class => scheduleIds.Select(GetScheduleApiInfo<T>).ToArray();

		/// <summary>
		/// Returns null unless T[] is exactly the array type the handler returns.
		/// </summary>
		public static T[] GetScheduleApiInfos<T>() => ApiUnitOfWork.GetAllScheduleApiInfos() as T[];

		#endregion API

		/// <summary>
		/// Only flows, sub-flows, web elements and desktop elements keep revision history; any
		/// other T throws NotImplementedException. Flows use the flow reader and elements use the
		/// item reader.
		/// </summary>
		public static object GetRevision<T>(IRevisionHistoryDBSession session, Guid assetId)
			where T : IBaseAsset, new()
		{
			Type t = typeof(T);

			if (t == flowInfo)
			{
				return RevisionLogInfoUnitOfWork.GetFlow<FlowRevisionLogInfoItem, FlowInfoRevision>(session, assetId);
			}
			else if (t == subFlowInfo)
			{
				return RevisionLogInfoUnitOfWork.GetFlow<SubFlowRevisionLogInfoItem, SubFlowRevision>(session, assetId);
			}
			else if (t == webElementInfo)
			{
				return RevisionLogInfoUnitOfWork.GetItems<WebElementRevisionLogInfoItem, WebElementRevision>(session, assetId);
			}
			else if (t == desktopElementInfo)
			{
				return RevisionLogInfoUnitOfWork.GetItems<DesktopElementRevisionLogInfoItem, DesktopElementRevision>(session, assetId);
			}

			throw new NotImplementedException();
		}

		/// <summary>
		/// Builds the full snapshot at the given timestamp and reduces it to the restorable part.
		/// It throws for the same types as the full-snapshot method.
		/// </summary>
		public static RevisionInfoSnapshot GetPreviewRevision<T>(IDBSession session, Guid assetId, long timestamp)
			where T : IBaseAsset, new()
		{
			var restorRevision = GetPreviewRevisionFullInfoSnapshot<T>(session, assetId, timestamp);
			return restorRevision.GetRestorRevision();
		}

		public static AutomationStudio.Common.BusinessEntities.RevisionHistory.RevisionFullInfoSnapshot GetPreviewRevisionFullInfoSnapshot<T>(IDBSession session, Guid assetId, long timestamp)
			where T : IBaseAsset, new()
		{
			Type t = typeof(T);

			if (t == flowInfo)
			{
				// This path only produces a preview and does not restore anything.
				return RevisionHistoryRestoreFlowchartUnitOfWork.GetRestoredFlowRevisionFullInfoSnapshot<FlowInfoRevision>(session, assetId, timestamp);
			}
			else if (t == subFlowInfo)
			{
				return RevisionHistoryRestoreFlowchartUnitOfWork.GetRestoredFlowRevisionFullInfoSnapshot<SubFlowRevision>(session, assetId, timestamp);
			}
			else if (t == webElementInfo)
			{
				return RevisionHistoryRestoreFlowchartUnitOfWork.GetRestoredElementRevisionFullInfoSnapshot<WebElementRevision>(session, assetId, timestamp);
			}
			else if (t == desktopElementInfo)
			{
				return RevisionHistoryRestoreFlowchartUnitOfWork.GetRestoredElementRevisionFullInfoSnapshot<DesktopElementRevision>(session, assetId, timestamp);
			}

			throw new NotImplementedException();
		}

		#region Assets

		/// <summary>
		/// Type objects are cached once so that the typeof(T) dispatch above compares them by
		/// reference.
		/// </summary>
		private static readonly Type leapUserInfo = typeof(LeapUserInfo);
		private static readonly Type leapGroupInfo = typeof(LeapGroupInfo);
		private static readonly Type accessTokenInfo = typeof(AccessTokenInfo);
		private static readonly Type licenseTokenInfo = typeof(LicenseTokenInfo);
		private static readonly Type environment = typeof(EnvironmentInfo);
		private static readonly Type environmentApiInfo = typeof(EnvironmentApiInfo);
		private static readonly Type schedule = typeof(ScheduleFullInfo);
		private static readonly Type scheduleApiInfo = typeof(ScheduleApiInfo);
		private static readonly Type scheduleEnvironment = typeof(ScheduleEnvironment);
		private static readonly Type scheduleCase = typeof(ScheduleFlow);
		private static readonly Type scheduleAction = typeof(ScheduleAction);
		private static readonly Type scheduleVariable = typeof(ScheduleVariable);
		private static readonly Type flowchart = typeof(Flowchart);
		private static readonly Type imageCollection = typeof(ImageCollectionInfo);
		private static readonly Type reportFullInfo = typeof(ReportFullInfo);
		private static readonly Type widget = typeof(WidgetFullInfo);
		private static readonly Type automationRun = typeof(AutomationRunModel);
		private static readonly Type automationRunItem = typeof(AutomationRunItemModel);
		private static readonly Type automationRunItemKeyframe = typeof(AutomationRunItemKeyframeModel);
		private static readonly Type pointKeyframe = typeof(PointKeyframeMetaData);
		private static readonly Type rectKeyframe = typeof(RectKeyframeMetaData);
		private static readonly Type screenshotRunItemKeyframe = typeof(ScreenshotAutomationRunItemKeyframeModel);
		private static readonly Type subFlowInfo = typeof(SubFlowInfo);
		private static readonly Type agent = typeof(EnvironmentAgent);
		private static readonly Type sauceLab = typeof(EnvironmentSauceLab);
		private static readonly Type gridlastic = typeof(EnvironmentGridlastic);
		private static readonly Type browserStack = typeof(EnvironmentBrowserStack);
		private static readonly Type grid = typeof(EnvironmentGrid);
		private static readonly Type desktopElementInfo = typeof(DesktopElementInfo);
		private static readonly Type webElementInfo = typeof(WebElementInfo);
		private static readonly Type flowInfo = typeof(FlowInfo);
		private static readonly Type auditLog = typeof(AuditLogItem);

		#endregion Assets
	}
}

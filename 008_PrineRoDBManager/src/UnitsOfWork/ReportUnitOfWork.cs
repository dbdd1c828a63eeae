using PrineRo.Common.Helpers;
using PrineRo.Common.Constants;
using Calvanix.Common.Constants;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Helpers;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Models;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.Reports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork
{
	/// <summary>
	/// Data access for reports in the folder tree: hierarchy rows, their metadata, report settings
	/// and the four filter kinds, with an audit event recorded for each change made through an
	/// IDBWorkContext.
	/// </summary>
	public class ReportUnitOfWork
	{
		private static readonly ILog logger = AppLogger.GetForCurrentClass();
		public static ReportFullInfo Get(Guid id)
		{
			return DBSessionHelper.Main.Execute((IMainDBSession session) => Get(id, session: session));
		}
		public static List<ReportFullInfo> Get(IMainDBSession session, List<Guid> ids)
		{
			return ids.Select((Guid e) => Get(e, session)).ToList();
		}
		private static ReportFullInfo Get(Guid id, IMainDBSession session)
		{
			IBaseEntityManager<ReportCommonFilter> entityManager = DBContainer.GetManager<IBaseEntityManager<ReportCommonFilter>>(session);
			IReportFilterManager<ReportEnvironmentFilter> reportEnvironmentFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportEnvironmentFilter>>(session);
			IReportFilterManager<ReportFlowFilter> reportFlowFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportFlowFilter>>(session);
			IReportFilterManager<ReportSchedulesFilter> reportSchedulesFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportSchedulesFilter>>(session);
			IReportHierarchyEntityManager reportHierarchyEntityManager = DBContainer.GetManager<IReportHierarchyEntityManager>(session);
			ReportFullInfo reportFullInfo = session.Query.Get<ReportFullInfo>(session.Connection, id).FirstOrDefault();
			if (reportFullInfo != null)
			{
				reportFullInfo.CommonFilter = entityManager.Get(id);
				reportFullInfo.EnvironmentFilter = (from e in reportEnvironmentFilterEntityManager.GetByReportId(id)
				select e.HierarchyId).ToList();
				reportFullInfo.FlowFilter = (from e in reportFlowFilterEntityManager.GetByReportId(id)
				select e.HierarchyId).ToList();
				reportFullInfo.ScheduleFilter = (from e in reportSchedulesFilterEntityManager.GetByReportId(id)
				select e.HierarchyId).ToList();
				reportFullInfo.ParentId = reportHierarchyEntityManager.GetFirstByMetadataId(reportFullInfo.Id).ParentId;
				reportFullInfo.Hash = reportFullInfo.GetHashCode();
			}
			return reportFullInfo;
		}
		public static List<object> Update(ReportHierarchy entity, IDBWorkContext context)
		{
			IDBSession dBSession = context.DBSession;
			IBaseEntityManager<ReportHierarchyItemMetadata> reportHierarchyItemMetadataEntityManager = DBContainer.GetManager<IBaseEntityManager<ReportHierarchyItemMetadata>>(dBSession);
			IReportHierarchyEntityManager reportHierarchyEntityManager = DBContainer.GetManager<IReportHierarchyEntityManager>(dBSession);
			ReportHierarchyItemMetadata reportHierarchyItemMetadata = reportHierarchyItemMetadataEntityManager.Get(entity.MetadataId);
			ReportHierarchy reportHierarchy = reportHierarchyEntityManager.Get(entity.Id);
			// The metadata row is written only when the title or description actually differ, so
			// an unchanged item costs no metadata update.
			if (reportHierarchyItemMetadata.Title != entity.Title || reportHierarchyItemMetadata.Description != entity.Description)
			{
				reportHierarchyItemMetadata.Title = entity.Title;
				// The rename event is raised only when the hierarchy title differs. A change to
				// the description alone updates the metadata without any rename entry.
				if (reportHierarchy.Title != entity.Title)
				{
					string notificationMessage = AuditLogMessages.GetHierarchyRenamedDescription(reportHierarchy.Title, entity.Title);
					context.GenerateLogItem(AuditEventType.ReportHierarchyRenamed, entity.Id, notificationMessage);
				}
				reportHierarchyItemMetadata.Description = entity.Description;
				reportHierarchyItemMetadataEntityManager.Update(reportHierarchyItemMetadata);
			}
			// DateModify is stamped on every update, even when nothing else changed.
			entity.DateModify = new DapperDateTimeOffset();
			if (reportHierarchy.ParentId != entity.ParentId)
			{
				Guid? parentId = reportHierarchy.ParentId;
				// A move is audited only when both the old and the new parent are set. A move from
				// or to no parent is saved without any log entry.
				if (parentId.HasValue && entity.ParentId.HasValue)
				{
					// The old path must be read before the update, because afterwards the item
					// already sits under its new parent.
					string oldPath = reportHierarchyEntityManager.GetHierarchyItemPath(reportHierarchy.ParentId.Value);
					reportHierarchyEntityManager.Update(entity);
					string path = reportHierarchyEntityManager.GetHierarchyItemPath(entity.ParentId.Value);
					string notificationMessage = AuditLogMessages.GetHierarchyMoved(oldPath, path);
					context.GenerateLogItem(AuditEventType.ReportHierarchyMoved, entity.Id, notificationMessage);
				}
				else
				{
					reportHierarchyEntityManager.Update(entity);
				}
			}
			else
			{
				reportHierarchyEntityManager.Update(entity);
			}
			return new List<object>
			{
				entity
			};
		}
		public static List<object> Update(ReportFullInfo fullInfo, IDBWorkContext context)
		{
			IDBSession dBSession = context.DBSession;
			IBaseEntityManager<ReportInfo> entityManager = DBContainer.GetManager<IBaseEntityManager<ReportInfo>>(dBSession);
			IBaseEntityManager<ReportCommonFilter> reportCommonFilterEntityManager = DBContainer.GetManager<IBaseEntityManager<ReportCommonFilter>>(dBSession);
			IReportFilterManager<ReportEnvironmentFilter> reportEnvironmentFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportEnvironmentFilter>>(dBSession);
			IReportFilterManager<ReportSchedulesFilter> reportSchedulesFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportSchedulesFilter>>(dBSession);
			IReportFilterManager<ReportFlowFilter> reportFlowFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportFlowFilter>>(dBSession);
			IReportHierarchyEntityManager reportHierarchyEntityManager = DBContainer.GetManager<IReportHierarchyEntityManager>(dBSession);
			// Snapshot of the stored state taken before anything is written, so the audit diff
			// below compares the old settings with the new ones. It runs in its own main-database
			// session, not in context.DBSession, so it sees only what that session can read.
			ReportFullInfo originalInfo = Get(fullInfo.Id);
			// The hash is recomputed from the incoming values before they are saved, so the stored
			// hash matches the settings written below.
			fullInfo.Hash = fullInfo.GetHashCode();
			ReportHierarchy reportHierarchy = reportHierarchyEntityManager.GetFirstByMetadataId(fullInfo.Id);
			reportHierarchy.Title = fullInfo.Title;
			reportHierarchy.Description = fullInfo.Description;
			// Runs the hierarchy update first, so a changed title or description is written to the
			// metadata and audited before the report settings themselves.
			Update(reportHierarchy, context);
			entityManager.Update(fullInfo);
			// Filters are replaced rather than merged: every existing row of each kind is deleted,
			// then the lists on fullInfo are inserted again. A null list leaves that filter kind
			// empty, as does an empty list.
			reportCommonFilterEntityManager.Delete(new ReportCommonFilter
			{
				Id = fullInfo.Id
			});
			reportEnvironmentFilterEntityManager.DeleteByReportId(fullInfo.Id);
			reportSchedulesFilterEntityManager.DeleteByReportId(fullInfo.Id);
			reportFlowFilterEntityManager.DeleteByReportId(fullInfo.Id);
			if (fullInfo.CommonFilter != null)
			{
				reportCommonFilterEntityManager.Insert(fullInfo.CommonFilter);
			}
			if (fullInfo.EnvironmentFilter != null)
			{
				reportEnvironmentFilterEntityManager.Insert(HierarchyFilterHelper.GetEnvironmentFilters(fullInfo));
			}
			if (fullInfo.ScheduleFilter != null)
			{
				reportSchedulesFilterEntityManager.Insert(HierarchyFilterHelper.GetScheduleFilters(fullInfo));
			}
			if (fullInfo.FlowFilter != null)
			{
				reportFlowFilterEntityManager.Insert(HierarchyFilterHelper.GetFlowFilters(fullInfo));
			}
			// A single ReportSettingChanged event carries the whole difference between
			// originalInfo and fullInfo.
			context.GenerateLogItem(AuditEventType.ReportSettingChanged, fullInfo.Id, ObjectDiffHelper.GetObjectDiffDescription(originalInfo, fullInfo));
			return new List<object>
			{
				reportHierarchy,
				fullInfo
			};
		}
		internal static NotificationModel<ReportHierarchy> Delete(ReportHierarchy report, IDBWorkContext context)
		{
			IDBSession dBSession = context.DBSession;
			IReportHierarchyEntityManager reportHierarchyEntityManager = DBContainer.GetManager<IReportHierarchyEntityManager>(dBSession);
			ISortEntityManager<ReportHierarchySortOrder> sortEntityManager = DBContainer.GetManager<ISortEntityManager<ReportHierarchySortOrder>>(dBSession);
			// The next sibling is relinked to this item's previous sibling before the item is
			// removed, so the sort chain stays unbroken. The result is null when nothing followed
			// it, and then no sort-order change is reported.
			ReportHierarchySortOrder reportHierarchyUpdatedSortOrder = sortEntityManager.UpdateNextEntitySortOrder(new ReportHierarchySortOrder
			{
				Id = report.Id,
				PreviousSiblingId = report.PreviousSiblingId
			});
			// Removes the item together with everything below it. Each removed item is then
			// cleaned up according to its type: a report loses its settings and all filter rows,
			// while a folder only gets an audit entry.
			List<ItemMapperEntity> deletedItems = reportHierarchyEntityManager.DeleteItemAndChilds(new List<ReportHierarchy>
			{
				report
			});
			foreach (ItemMapperEntity item in deletedItems)
			{
				if (item.Type != EnumAssetHierarchyType.Folder)
				{
					IBaseEntityManager<ReportInfo> reportEntityManager = DBContainer.GetManager<IBaseEntityManager<ReportInfo>>(dBSession);
					IBaseEntityManager<ReportCommonFilter> reportCommonFilterEntityManager = DBContainer.GetManager<IBaseEntityManager<ReportCommonFilter>>(dBSession);
					IReportFilterManager<ReportEnvironmentFilter> reportEnvironmentFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportEnvironmentFilter>>(dBSession);
					IReportFilterManager<ReportSchedulesFilter> reportSchedulesFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportSchedulesFilter>>(dBSession);
					IReportFilterManager<ReportFlowFilter> reportFlowFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportFlowFilter>>(dBSession);
					reportEntityManager.Delete(new ReportInfo
					{
						Id = item.MetadataId
					});
					reportCommonFilterEntityManager.Delete(new ReportCommonFilter
					{
						Id = item.MetadataId
					});
					reportEnvironmentFilterEntityManager.DeleteByReportId(item.MetadataId);
					reportSchedulesFilterEntityManager.DeleteByReportId(item.MetadataId);
					reportFlowFilterEntityManager.DeleteByReportId(item.MetadataId);
					context.GenerateLogItem(AuditEventType.ReportInfoDeleted, item.MetadataId);
				}
				else
				{
					context.GenerateLogItem(AuditEventType.ReportHierarchyDeleted, item.MetadataId);
				}
			}
			return new NotificationModel<ReportHierarchy>
			{
				SortOrderUpdatedList = ((reportHierarchyUpdatedSortOrder == null) ? null : new List<(Guid, Guid?)>
				{
					(reportHierarchyUpdatedSortOrder.Id, reportHierarchyUpdatedSortOrder.PreviousSiblingId)
				}),
				DeletedInfos = (from it in deletedItems
				where it.Type != EnumAssetHierarchyType.Folder
				select (it.MetadataId, it.Type)).ToList()
			};
		}
		/// <summary>
		/// Builds full report info for every hierarchy node of type Report, in its own
		/// main-database session.
		/// </summary>
		internal static IEnumerable<T> Get<T>() where T : IBaseAsset, new()
		{
			return DBSessionHelper.Main.Execute((IMainDBSession session) =>
			{
				IBaseEntityManager<ReportCommonFilter> entityManager = DBContainer.GetManager<IBaseEntityManager<ReportCommonFilter>>(session);
				IReportFilterManager<ReportEnvironmentFilter> reportEnvironmentFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportEnvironmentFilter>>(session);
				IReportFilterManager<ReportFlowFilter> reportFlowFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportFlowFilter>>(session);
				IReportFilterManager<ReportSchedulesFilter> reportSchedulesFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportSchedulesFilter>>(session);
				IBaseEntityManager<ReportInfo> reportInfoEntityManager = DBContainer.GetManager<IBaseEntityManager<ReportInfo>>(session);
				IReportHierarchyEntityManager reportHierarchyEntityManager = DBContainer.GetManager<IReportHierarchyEntityManager>(session);
				List<ReportHierarchy> hierarchies = (from it in reportHierarchyEntityManager.Get()
				where it.Type == EnumAssetHierarchyType.Report
				select it).ToList();
				List<ReportFullInfo> reports = new List<ReportFullInfo>();
				foreach (ReportHierarchy item in hierarchies)
				{
					ReportFullInfo fullInfo = new ReportFullInfo
					{
						Id = item.Id,
						ParentId = item.ParentId,
						PreviousSiblingId = item.PreviousSiblingId,
						Title = item.Title,
						Description = item.Description,
						DateCreation = item.DateCreation,
						DateModify = item.DateModify,
						Type = item.Type
					};
					ReportInfo reportInfo = reportInfoEntityManager.Get(item.MetadataId);
					// A hierarchy node without its ReportInfo row is logged and skipped, so the
					// result can have fewer entries than there are report nodes.
					if (reportInfo == null)
					{
						logger.Error($"Report info for hierarchy {item.Title} - {item.MetadataId} not found");
						continue;
					}
					fullInfo.GroupBy = reportInfo.GroupBy;
					// The common filter is looked up by MetadataId, while the other three filters
					// are looked up by the hierarchy Id.
					fullInfo.CommonFilter = entityManager.Get(item.MetadataId);
					fullInfo.EnvironmentFilter = (from e in reportEnvironmentFilterEntityManager.GetByReportId(item.Id)
					select e.HierarchyId).ToList();
					fullInfo.FlowFilter = (from e in reportFlowFilterEntityManager.GetByReportId(item.Id)
					select e.HierarchyId).ToList();
					fullInfo.ScheduleFilter = (from e in reportSchedulesFilterEntityManager.GetByReportId(item.Id)
					select e.HierarchyId).ToList();
					fullInfo.Hash = fullInfo.GetHashCode();
					reports.Add(fullInfo);
				}
				// OfType returns only the items that are also a T, so a T that ReportFullInfo does
				// not derive from gives an empty sequence.
				return reports.OfType<T>();
			});
		}
		/// <summary>
		/// Inserts report rows and filters for reports that already have hierarchy nodes. No
		/// hierarchy, metadata or sort-order rows are created here.
		/// </summary>
		public static void InsertCloned(IDBWorkContext context, List<ReportFullInfo> reportInfos)
		{
			IDBSession dBSession = context.DBSession;
			IBaseEntityManager<ReportInfo> entityManager = DBContainer.GetManager<IBaseEntityManager<ReportInfo>>(dBSession);
			entityManager.Insert(reportInfos.OfType<ReportInfo>().ToList());
			reportInfos.ForEach(delegate(ReportFullInfo it)
			{
				context.GenerateLogItem(AuditEventType.ReportInfoAdded, it.Id);
			});
			InsertFilters(reportInfos, dBSession);
		}
		public static List<object> Insert(ReportFullInfo fullInfo, IDBWorkContext context)
		{
			IDBSession dBSession = context.DBSession;
			// A report without a parent is put under the root folder, so it always ends up with a
			// parent.
			if (!fullInfo.ParentId.HasValue)
			{
				fullInfo.ParentId = GlobalConstants.RootFolderId;
			}
			IBaseEntityManager<ReportHierarchyItemMetadata> metadataEntityManager = DBContainer.GetManager<IBaseEntityManager<ReportHierarchyItemMetadata>>(dBSession);
			IReportHierarchyEntityManager reportHierarchyEntityManager = DBContainer.GetManager<IReportHierarchyEntityManager>(dBSession);
			IBaseEntityManager<ReportInfo> entityManager = DBContainer.GetManager<IBaseEntityManager<ReportInfo>>(dBSession);
			ISortEntityManager<ReportHierarchySortOrder> sortEntityManager = DBContainer.GetManager<ISortEntityManager<ReportHierarchySortOrder>>(dBSession);
			// Computes the sort entry that appends the new item after the current last child of
			// its parent. It must run before the new hierarchy row is inserted, or the new item
			// could be counted among its own siblings.
			ReportHierarchySortOrder previousSiblingSortOrder = SortOrderHelper.CreateLastSortOrderByHierarchy<ReportHierarchy, ReportHierarchySortOrder>(new ReportHierarchy
			{
				Id = fullInfo.Id,
				ParentId = fullInfo.ParentId,
				Type = fullInfo.Type
			}, reportHierarchyEntityManager.GetByParentId);
			ReportHierarchy hierarchy = ReportHierarchy.FromReportInfo(fullInfo);
			if (hierarchy.ParentId.HasValue)
			{
				List<ReportHierarchy> siblings = reportHierarchyEntityManager.GetByParentId(hierarchy.ParentId.Value);
				// On a clash with a sibling title, compared without regard to case, a name is
				// generated that no sibling uses. The metadata below takes the adjusted title.
				if (AssetNameHelper.CheckTitleExists(siblings, hierarchy.Title))
				{
					hierarchy.Title = NameHelper.GetOriginalName((string name) => siblings.Any((ReportHierarchy e) => name.Equals(e.Title, StringComparison.OrdinalIgnoreCase)), hierarchy.Title, "");
				}
			}
			ReportHierarchyItemMetadata reportHierarchyItemMetadata = new ReportHierarchyItemMetadata
			{
				Id = fullInfo.Id,
				Type = hierarchy.Type,
				Title = hierarchy.Title,
				Description = hierarchy.Description
			};
			hierarchy.IsReferenced = false;
			// Metadata and report share fullInfo.Id, so MetadataId equals the report id.
			hierarchy.MetadataId = reportHierarchyItemMetadata.Id;
			hierarchy.PreviousSiblingId = previousSiblingSortOrder.PreviousSiblingId;
			fullInfo.PreviousSiblingId = previousSiblingSortOrder.PreviousSiblingId;
			metadataEntityManager.Insert(reportHierarchyItemMetadata);
			reportHierarchyEntityManager.Insert(hierarchy);
			// The hash is taken after PreviousSiblingId has been set, so the stored hash includes
			// the position of the new item.
			fullInfo.Hash = fullInfo.GetHashCode();
			entityManager.Insert(fullInfo);
			InsertFilters(fullInfo, dBSession);
			// The sort row is written last, after the hierarchy row it points to has been
			// inserted.
			sortEntityManager.Insert(previousSiblingSortOrder);
			context.GenerateLogItem(AuditEventType.ReportInfoAdded, fullInfo.Id);
			return new List<object>
			{
				hierarchy,
				fullInfo
			};
		}
		/// <summary>
		/// Wraps a single report so that both paths share the batch insert.
		/// </summary>
		private static void InsertFilters(ReportFullInfo fullInfo, IDBSession session)
		{
			InsertFilters(new List<ReportFullInfo>
			{
				fullInfo
			}, session);
		}
		private static void InsertFilters(List<ReportFullInfo> fullInfo, IDBSession session)
		{
			IBaseEntityManager<ReportCommonFilter> commonFilterManager = DBContainer.GetManager<IBaseEntityManager<ReportCommonFilter>>(session);
			// Reports with a null filter list contribute no rows. The insert is still called with
			// an empty list.
			List<ReportCommonFilter> commonFilters = (from e in fullInfo
			where e.CommonFilter != null
			select e.CommonFilter).ToList();
			commonFilterManager.Insert(commonFilters);
			IReportFilterManager<ReportEnvironmentFilter> environmentReportFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportEnvironmentFilter>>(session);
			List<ReportEnvironmentFilter> environmentFilters = (from e in fullInfo
			where e.EnvironmentFilter != null
			from pf in HierarchyFilterHelper.GetEnvironmentFilters(e)
			select pf).ToList();
			environmentReportFilterEntityManager.Insert(environmentFilters);
			IReportFilterManager<ReportSchedulesFilter> scheduleReportFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportSchedulesFilter>>(session);
			List<ReportSchedulesFilter> scheduleFilters = (from e in fullInfo
			where e.ScheduleFilter != null
			from it in HierarchyFilterHelper.GetScheduleFilters(e)
			select it).ToList();
			scheduleReportFilterEntityManager.Insert(scheduleFilters);
			IReportFilterManager<ReportFlowFilter> flowReportFilterEntityManager = DBContainer.GetManager<IReportFilterManager<ReportFlowFilter>>(session);
			List<ReportFlowFilter> flowFilters = (from e in fullInfo
			where e.FlowFilter != null
			from it in HierarchyFilterHelper.GetFlowFilters(e)
			select it).ToList();
			flowReportFilterEntityManager.Insert(flowFilters);
		}
		/// <summary>
		/// Returns the id and title of each report whose environment filter refers to any of
		/// hierarchyIds. An empty list returns at once without a query. environmentId is not used
		/// here.
		/// </summary>
		public static List<(Guid id, string title)> GetReportsByEnvironment(IDBSession session, Guid environmentId, List<Guid> hierarchyIds)
		{
			List<(Guid id, string title)> result = new List<(Guid, string)>();
			if (!hierarchyIds.Any())
			{
				return result;
			}
			IHierarchyFilterEntityManager<ReportEnvironmentFilter> reportEnvironmentFilterManager = DBContainer.GetManager<IHierarchyFilterEntityManager<ReportEnvironmentFilter>>(session);
			IBaseEntityManager<ReportHierarchy> entityManager = DBContainer.GetManager<IBaseEntityManager<ReportHierarchy>>(session);
			// Grouping by AssetId lists each report once, even when several of its filter rows
			// match.
			foreach (ReportEnvironmentFilter filter in from g in reportEnvironmentFilterManager.GetByHierarchyIds(hierarchyIds).GroupBy((ReportEnvironmentFilter p) => p.AssetId)
			select g.First())
			{
				ReportHierarchy reportHierarchy = entityManager.Get(filter.AssetId);
				// Filter rows whose report no longer exists are skipped.
				if (reportHierarchy != null)
				{
					result.Add((reportHierarchy.Id, reportHierarchy.Title));
				}
			}
			return result;
		}
	}
}

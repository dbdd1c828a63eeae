using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.LValues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{
	public static class RevisionHistoryCollectInfoUnitOfWork
	{
		public static void CollectRevisionHistoryInfoForDeletedSubFlow(IDBWorkContext context, List<Entities.CustomBlocks.SubFlowInfo> subFlowInfo)
		{
			var buildingBlockManager = DBContainer.GetManager<IBuildingBlockEntityManager>(context.DBSession);
			var subFlowManager = DBContainer.GetManager<ISubflowEntityEntityManager>(context.DBSession);
			// Only the flows that embed the deleted sub-flows directly are recorded, not their
			// ancestors.
			CollectRevisionHistoryInfoForSubFlow(context, buildingBlockManager, subFlowInfo, subFlowManager, false);
		}

		/// <summary>
		/// ToList forces the whole lazy walk here, so it runs while the session is in use.
		/// </summary>
		public static List<Guid> GetAncestorFlowchartIdsInfoForSubFlow(IDBSession session, List<Guid> flowchartIds, bool onlyFirstAncestors = false)
		{
			var buildingBlockManager = DBContainer.GetManager<IBuildingBlockEntityManager>(session);
			var subFlowManager = DBContainer.GetManager<ISubflowEntityEntityManager>(session);
			var subFlowIds = DBContainer.GetManager<ISubflowEntityEntityManager>(session).GetByFlowchartId(flowchartIds);
			return GetAncestorFlowchartIdsInfoForSubFlow(buildingBlockManager, subFlowIds, subFlowManager, onlyFirstAncestors).ToList();
		}

		/// <summary>
		/// When recursive, walks up through each flow that embeds the sub-flows, adding every
		/// ancestor flow at each level. Nothing here stops a cycle of sub-flows embedding each
		/// other.
		/// </summary>
		private static void CollectRevisionHistoryInfoForSubFlow(IDBWorkContext context, IBuildingBlockEntityManager buildingBlockManager, List<Entities.CustomBlocks.SubFlowInfo> subflowIds, ISubflowEntityEntityManager subFlowManager, bool recursive)
		{
			var buildingBlocks = buildingBlockManager.GetByTemplateId(subflowIds.Select(e => e.Id).ToList())
				.Where(e => e.TemplateId.HasValue)
				.ToList();
			if (!buildingBlocks.Any())
			{
				return;
			}
			var flowchartIds = buildingBlocks
				.Where(e => e.FlowchartId.HasValue)
				.Select(e => e.FlowchartId.Value)
				.Distinct()
				.ToList();
			context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.Flow, flowchartIds);
			var parentSubFlows = subFlowManager.GetByFlowchartId(flowchartIds);
			if (recursive && parentSubFlows.Any())
			{
				CollectRevisionHistoryInfoForSubFlow(context, buildingBlockManager, parentSubFlows, subFlowManager, recursive);
			}
		}

		/// <summary>
		/// Lazy iterator: yields each level's flowchart ids before querying the next level, so ids
		/// can repeat across levels and callers must deduplicate. With onlyFirstLevelAncestors it
		/// stops after the direct parents, still querying their sub-flows once. Nothing here stops
		/// a loop if sub-flows form a cycle.
		/// </summary>
		private static IEnumerable<Guid> GetAncestorFlowchartIdsInfoForSubFlow(IBuildingBlockEntityManager buildingBlockManager, List<Entities.CustomBlocks.SubFlowInfo> subFlowInfos, ISubflowEntityEntityManager subFlowManager, bool onlyFirstLevelAncestors)
		{
			while(true)
			{
				var buildingBlocks = buildingBlockManager.GetByTemplateId(subFlowInfos.Select(e => e.Id).ToList())
					.Where(e => e.TemplateId.HasValue)
					.ToList();
				if (!buildingBlocks.Any())
				{
					break;
				}
				var flowchartIds = buildingBlocks
					.Where(e => e.FlowchartId.HasValue)
					.Select(e => e.FlowchartId.Value)
					.Distinct()
					.ToList();
				// Ids are unique within one level only; a flow reached through two paths is
				// yielded again at a later level.
				foreach (var flowchartId in flowchartIds)
				{
					yield return flowchartId;
				}
				var parentSubFlows = subFlowManager.GetByFlowchartId(flowchartIds);
				if (onlyFirstLevelAncestors)
				{
					break;
				}
				if (!parentSubFlows.Any())
				{
					break;
				}
				// The sub-flows owned by this level's flows become the templates searched on the
				// next pass.
				subFlowInfos = parentSubFlows;
			}
		}

		public static void CollectRevisionHistoryAffectedFlowcharts<T>(IDBWorkContext context, Guid entityId)
			where T : LInfoValueEntity
		{
			CollectRevisionHistoryAffectedFlowcharts<T>(context, new List<Guid> { entityId });
		}

		/// <summary>
		/// Returns one entry per input id, in input order, even when no flow uses the value; that
		/// entry then has an empty list.
		/// </summary>
		public static List<(Guid entityId, List<Guid> flowChartIds)> GetAffectedFlowcharts<T>(IDBSession session, List<Guid> entityIds)
			where T : LInfoValueEntity
		{
			var buildingBlockManager = DBContainer.GetManager<IBuildingBlockEntityManager>(session);
			var allAffectedFlowcharts = new List<(Guid entityId, List<Guid> flowChartIds)>();

			foreach (var entityId in entityIds)
			{
				// Get affected flowcharts for entity
				var affectedFlowcharts = buildingBlockManager.GetByLEntityValueId<T>(entityId)
					.Select(e => e.FlowchartId)
					.Where(e => e.HasValue)
					.Select(e => e.Value)
					.Distinct()
					.ToList();
				allAffectedFlowcharts.Add((entityId, affectedFlowcharts));
			}

			return allAffectedFlowcharts;
		}

		/// <summary>
		/// Keys each result by the handler's Id, but searches from its FlowchartId.
		/// </summary>
		public static List<(Guid entityId, List<Guid> flowChartIds)> GetAffectedFlowchartsBySubFlows(IDBSession session, List<Entities.IFlowchartHandler> flowchartHandlers)
		{
			var allAffectedFlowcharts = new List<(Guid entityId, List<Guid> flowChartIds)>();

			foreach (var flowchartHandler in flowchartHandlers)
			{
				// Get affected flowcharts for entity
				var affectedAncestors = GetAncestorFlowchartIdsInfoForSubFlow(session, new List<Guid> { flowchartHandler.FlowchartId }).Distinct().ToList();
				allAffectedFlowcharts.Add((flowchartHandler.Id, affectedAncestors));
			}

			return allAffectedFlowcharts;
		}

		/// <summary>
		/// Unlike GetAffectedFlowcharts, merges all values into one distinct list, so the revision
		/// info cannot tell which value affected which flow.
		/// </summary>
		public static void CollectRevisionHistoryAffectedFlowcharts<T>(IDBWorkContext context, List<Guid> entityIds)
			where T : LInfoValueEntity
		{
			var buildingBlockManager = DBContainer.GetManager<IBuildingBlockEntityManager>(context.DBSession);
			// Get affected flowcharts
			var affectedFlowcharts = buildingBlockManager.GetByLEntityValueId<T>(entityIds)
				.Select(e => e.FlowchartId)
				.Where(e => e.HasValue)
				.Select(e => e.Value)
				.Distinct()
				.ToList();
			// Collect info
			context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.Flow, affectedFlowcharts);
		}

		public static void CollectRevisionHistoryOnMetadataChanged(IDBWorkContext context, Entities.HierarchyItemMetadata hierarchyMetadata)
		{
			switch (hierarchyMetadata.Type)
			{
				case Entities.Enums.EnumAssetHierarchyType.FLOWCHARTS_SUBFLOW:
					context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.SubFlow, hierarchyMetadata.Id);
					break;
				case Entities.Enums.EnumAssetHierarchyType.FLOWCHARTS_FUNCTION:
					context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.Function, hierarchyMetadata.Id);
					break;
				case Entities.Enums.EnumAssetHierarchyType.FLOWCHARTS_COMPONENT:
					context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.Component, hierarchyMetadata.Id);
					break;
				case Entities.Enums.EnumAssetHierarchyType.SETTINGS_BASE_SETTING:
					context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.BaseSetting, hierarchyMetadata.Id);
					break;
				case Entities.Enums.EnumAssetHierarchyType.GRID_ELEMENT:
					context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.GridElement, hierarchyMetadata.Id);
					break;
				case Entities.Enums.EnumAssetHierarchyType.TESTCASE_TESTCASE:
					context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.TestCase, hierarchyMetadata.Id);
					break;
				case Entities.Enums.EnumAssetHierarchyType.DATABANKSNEW:
					context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.DataBank, hierarchyMetadata.Id);
					break;
				// Screens, and any type not listed, record nothing in the revision info.
				case Entities.Enums.EnumAssetHierarchyType.SCREEN:
					break;
			}
		}
	}
}

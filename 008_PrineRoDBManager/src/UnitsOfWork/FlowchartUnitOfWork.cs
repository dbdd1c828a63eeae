using Calvanix.Common.Constants;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Exceptions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class FlowchartUnitOfWork
    {
        public static Flowchart Get(Guid flowchartId)
        {
            return DBSessionHelper.Main.Execute(session => Get(session, flowchartId));
        }

        public static List<T> Get<T>()
        {
            return DBSessionHelper.Main.Execute(session => Get(session)).OfType<T>().ToList();
        }

        public static List<T> Get<T>(List<Guid> flowchartIds)
        {
            return DBSessionHelper.Main.Execute(session => Get(session, flowchartIds)).OfType<T>().ToList();
        }

        public static Flowchart Get(IDBSession session, Guid flowchartId)
        {
            return Get(session, manager =>
            {
                var flowchart = manager.Get(flowchartId);
                var result = new List<Flowchart>();
                if (flowchart != null)
                {
                    result.Add(flowchart);
                }
                return result;
            }).FirstOrDefault();
        }

        public static List<Flowchart> Get(IDBSession session, List<Guid> flowchartIds)
        {
            return Get(session, manager => manager.Get(flowchartIds).ToList());
        }

        public static List<Flowchart> Get(IDBSession session)
        {
            return Get(session, manager => manager.Get().ToList());
        }

        /// <summary>
        /// All loaders share this path. Blocks and properties are fetched in one query each for the
        /// whole batch and then attached per flowchart. An empty result skips both queries.
        /// </summary>
        private static List<Flowchart> Get(IDBSession session, Func<IBaseEntityManager<Flowchart>, List<Flowchart>> getFlowchart)
        {
            var flowchartManager = DBContainer.GetManager<IBaseEntityManager<Flowchart>>(session);

            var flowcharts = getFlowchart(flowchartManager);
            if (!flowcharts.Any())
            {
                return new List<Flowchart>();
            }

            var bbInfos = GetBuildingBlockInfos(session, flowcharts);
            var allFlowProperties = FlowPropertyUnitOfWork.GetProperties(session, bbInfos.Select(e => e.Id).ToList());

            // Blocks are grouped by FlowchartId, which is nullable, so the lookup key is Guid?. A
            // Guid id converts to it implicitly.
            var groupedblocks = bbInfos.GroupBy(e => e.FlowchartId).ToDictionary(e => e.Key, e => e.ToList());
            var groupedProperties = allFlowProperties.GroupBy(e => e.ParentBuildingBlockId).ToDictionary(e => e.Key, e => e.ToList());
            return BuildFlowcharts(flowcharts, groupedblocks, groupedProperties);
        }

        private static List<BuildingBlockInfo> GetBuildingBlockInfos(IDBSession session, List<Flowchart> flowcharts)
        {
            var ids = flowcharts.Select(e => e.Id).ToList();
            var mainBbManager = DBContainer.GetManager<IBuildingBlockEntityManager>(session);
            var bBlockInfos = mainBbManager.GetByFlowchartId(ids);

            return bBlockInfos;
        }

        private static List<Flowchart> BuildFlowcharts(List<Flowchart> flowcharts,
            Dictionary<Guid?, List<BuildingBlockInfo>> groupedblocks,
            Dictionary<Guid, List<FlowPropertyInfo>> groupedProperties)
        {
            foreach (var item in flowcharts)
            {
                // A flowchart with no blocks keeps whatever BuildingBlocks and FlowProperties it
                // was loaded with.
                if (groupedblocks.TryGetValue(item.Id, out var bbInfos))
                {
                    item.BuildingBlocks = bbInfos;
                    var bbIds = bbInfos.Select(__ => __.Id).ToList();
                    // Properties are matched to a flowchart through the ids of its blocks, because
                    // a property row carries only its parent block id.
                    var flowchartProperties = groupedProperties.Where(e => bbIds.Contains(e.Key)).SelectMany(e => e.Value).ToList();
                    item.FlowProperties = flowchartProperties;
                }
            }
            return flowcharts;
        }

        /// <summary>
        /// Restore picks Update when the flowchart already exists and Insert otherwise. Either way
        /// the caller gets the saved entity back in a one-item list.
        /// </summary>
        public static List<object> Restore(Flowchart entity, IDBWorkContext context)
        {
            var flowcharts = Get(context.DBSession, new List<Guid> { entity.Id }).ToList();
            if (flowcharts.Count > 0)
            {
                return Update(entity, context);
            }
            return Insert(entity, context);
        }

        public static List<object> Update(Flowchart entity, IDBWorkContext context)
        {
            var session = context.DBSession;

            context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.Flowchart, entity.Id);

            var subflowBlocks = entity.BuildingBlocks.Where(e => e.Type == BuildingBlockEnum.Subflow).ToList();
            // Every subflow block must be allowed in this flowchart before anything is deleted. A
            // single refusal throws and leaves the stored blocks and properties untouched.
            // TemplateId.Value throws if a subflow block has no template id.
            if (subflowBlocks.Any() && !subflowBlocks.All(e => ConfirmationUnitOfWork.CanAddSubflowToFlowchart(session, e.TemplateId.Value, entity.Id)))
            {
                throw new ControllerDbException(ControllerErrorCode.CannotConvertSubFlowchatToFolder);
            }
            // dbFlowchart is null when the id is not stored, and DeleteFlowchartItems then
            // dereferences it. Restore checks for that case first and routes to Insert instead.
            var dbFlowchart = Get(session, new List<Guid> { entity.Id }).FirstOrDefault();
            var fcManager = DBContainer.GetManager<IBaseEntityManager<Flowchart>>(session);

            // Stored blocks and properties are removed before the new set is inserted, so blocks
            // dropped from the entity do not survive the update. The old set comes from the
            // database, not from the incoming entity.
            DeleteFlowchartItems(dbFlowchart, session);
            InsertFlowchartItems(entity, session);
            fcManager.Update(entity);

            return new List<object> { entity };
        }

        public static List<object> Update(List<Flowchart> entities, IDBWorkContext context)
        {
            var updatedEntities = new List<object>();
            foreach (var item in entities)
            {
                updatedEntities.AddRange(Update(item, context));
            }
            return updatedEntities;
        }

        public static List<object> Insert(Flowchart entity, IDBWorkContext context)
        {
            context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.Flowchart, entity.Id);

            var fcManager = DBContainer.GetManager<IBaseEntityManager<Flowchart>>(context.DBSession);
            fcManager.Insert(entity);
            InsertFlowchartItems(entity, context.DBSession);
            return new List<object> { entity };
        }

        public static List<object> Insert(List<Flowchart> entities, IDBWorkContext context)
        {
            var session = context.DBSession;
            // Affected flowcharts are recorded before any write, matching the single-entity paths.
            context.RevisionInfo.AddAffected(Entities.RevisionHistory.RevisionHistoryInfoType.Flowchart, entities);

            var fcManager = DBContainer.GetManager<IBaseEntityManager<Flowchart>>(session);
            fcManager.Insert(entities);
            var bbManager = DBContainer.GetManager<IBaseEntityManager<BuildingBlockInfo>>(session);
            // Flowcharts with a null BuildingBlocks or FlowProperties list are skipped, unlike the
            // single Insert, which passes those lists on as they are.
            var bBlocks = entities.Where(e => e.BuildingBlocks != null).SelectMany(e => e.BuildingBlocks).ToList();
            bbManager.Insert(bBlocks);

            var properties = entities
                .Where(e => e.FlowProperties != null)
                .SelectMany(e => e.FlowProperties).ToList();
            FlowPropertyUnitOfWork.Insert(session, properties);
            // The result holds one element, the whole input list, not one element per flowchart.
            return new List<object> { entities };
        }

        private static List<object> DeleteFlowchart(IDBSession session, List<Flowchart> entity)
        {
            var fcManager = DBContainer.GetManager<IBaseEntityManager<Flowchart>>(session);
            // Blocks and properties are deleted before the flowchart rows themselves.
            DeleteFlowchartItems(entity, session);
            fcManager.Delete(entity);
            return new List<object> { entity };
        }

        private static void DeleteFlowchartItems(Flowchart flowchart, IDBSession session)
        {
            var bbManager = DBContainer.GetManager<IBaseEntityManager<BuildingBlockInfo>>(session);
            bbManager.Delete(flowchart.BuildingBlocks);
            FlowPropertyUnitOfWork.Delete(session, flowchart.FlowProperties);
        }

        private static void DeleteFlowchartItems(List<Flowchart> flowchart, IDBSession session)
        {
            var bbManager = DBContainer.GetManager<IBaseEntityManager<BuildingBlockInfo>>(session);
            bbManager.Delete(flowchart.Where(e => e.BuildingBlocks != null).SelectMany(e => e.BuildingBlocks).ToList());
            FlowPropertyUnitOfWork.Delete(session, flowchart.Where(e => e.FlowProperties != null).SelectMany(e => e.FlowProperties).ToList());
        }

        private static void InsertFlowchartItems(Flowchart flowchart, IDBSession session)
        {
            var bbManager = DBContainer.GetManager<IBaseEntityManager<BuildingBlockInfo>>(session);
            bbManager.Insert(flowchart.BuildingBlocks);
            FlowPropertyUnitOfWork.Insert(session, flowchart.FlowProperties);
        }

        /// <summary>
        /// Ids that are not stored are ignored, because only the flowcharts actually loaded are
        /// deleted.
        /// </summary>
        public static void Delete(IDBSession session, List<Guid> flowchartsIds)
        {
            var flowcharts = Get(session, flowchartsIds);
            DeleteFlowchart(session, flowcharts);
        }

        /// <summary>
        /// This walks nested subflows breadth-first from the given flowcharts. It returns every
        /// SubFlowInfo reached and the flowcharts those infos point to, keyed by id. The starting
        /// flowcharts are only included if some subflow points back to them.
        /// </summary>
        public static (List<Entities.CustomBlocks.SubFlowInfo>, Dictionary<Guid, Flowchart>) GetInnerSubflowAndFlowcharts(IDBSession session, List<Flowchart> flowcharts)
        {
            var processedSubflowIds = GetSubflowIds(flowcharts);
            var needToLookupSubslows = processedSubflowIds.ToList();

            var resultInfos = new List<Entities.CustomBlocks.SubFlowInfo>();
            var resultFcs = new List<Flowchart>();

            var infoManager = DBContainer.GetManager<IBaseEntityManager<Entities.CustomBlocks.SubFlowInfo>>(session);
            while (needToLookupSubslows.Any())
            {
                // Subflow ids with no stored SubFlowInfo are dropped here. If none of the pending
                // ids resolve, the loop stops before reaching the Except step.
                var sInfos = needToLookupSubslows.Select(e => infoManager.Get(e)).Where(e => e != null).ToList();
                if (!sInfos.Any())
                {
                    break;
                }
                resultInfos.AddRange(sInfos);
                var fcs = sInfos
                   .Select(e => e.FlowchartId).ToList()
                   .Select(e => Get(session, e)).Where(e => e != null).ToList();
                resultFcs.AddRange(fcs);

                // Only ids not already processed are queued, so a cycle of subflows referencing
                // each other ends instead of looping forever. Example: A's subflow embeds B, B's
                // embeds A; the second pass yields nothing new and the loop exits.
                needToLookupSubslows = GetSubflowIds(fcs).Except(processedSubflowIds).ToList();
                processedSubflowIds.AddRange(needToLookupSubslows);
            }

            // ToDictionary throws on a duplicate key. That would happen if two SubFlowInfo records
            // point at the same flowchart, since each one adds that flowchart to the list again.
            return (resultInfos, resultFcs.ToDictionary(e => e.Id, e => e));
        }

        /// <summary>
        /// Distinct collapses repeated templates across blocks. A subflow block with a null
        /// TemplateId makes Value throw.
        /// </summary>
        private static List<Guid> GetSubflowIds(List<Flowchart> flowcharts)
        {
            return flowcharts
                .Where(e => e.BuildingBlocks != null)
                .SelectMany(e => e.BuildingBlocks)
                .Where(e => e.Type == BuildingBlockEnum.Subflow)
                .Select(e => e.TemplateId.Value)
                .Distinct()
                .ToList();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using BuildingBlockType = Calvanix.Common.Constants.BuildingBlockEnum;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.LValues;
using PrineRo.Entities.CustomBlocks;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    internal class BuildingBlockEntityManager : MainDBEntityManager<BuildingBlockInfo>, IBuildingBlockEntityManager
    {
        public BuildingBlockEntityManager(IMainDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Blocks whose TemplateId is in the list.
        /// </summary>
        public List<BuildingBlockInfo> GetByTemplateId(List<Guid> templateIds)
        {
            var cmd = GetSelectByTemplateQuery(templateIds);
            var result = Session.Query.Get<BuildingBlockInfo>(Session.Connection, cmd);
            return result?.ToList();
        }

        /// <summary>
        /// Blocks with a property whose value, stored in table T, is one of the ids.
        /// </summary>
        public List<BuildingBlockInfo> GetByLEntityValueId<T>(List<Guid> templateIds) where T : LInfoValueEntity
        {
            var cmd = this.GetSelectQueryByLEntityValue<T>(templateIds);
            var result = Session.Query.Get<BuildingBlockInfo>(Session.Connection, cmd);
            return result?.ToList();
        }
        public List<BuildingBlockInfo> GetByLEntityValueId<T>(Guid templateId) where T : LInfoValueEntity
        {
            var cmd = this.GetSelectQueryByLEntityValue<T>(new List<Guid>() { templateId });
            var result = Session.Query.Get<BuildingBlockInfo>(Session.Connection, cmd);
            return result?.ToList();
        }

        private string GetSelectByTemplateQuery(List<Guid> ids)
        {
            var cmd = CommandRegistry.Instance.GetCommand(
                nameof(BuildingBlockInfo),
                CommandType.Select
            );
            // Ids are quoted and joined, for example in ('a','b'); an empty list gives "in ()".
            return cmd +
                   $" WHERE {nameof(BuildingBlockInfo.TemplateId)}  in (" + String.Join(",", ids.Select(e => $"'{e}'")) + ")";
        }

        public List<BuildingBlockInfo> GetByFlowchartId(List<Guid> flowchartIds)
        {
            var cmd = GetSelectQuery(flowchartIds);
            var result = Session.Query.Get<BuildingBlockInfo>(Session.Connection, cmd);
            return result?.ToList();
        }

        private string GetSelectQuery(List<Guid> ids)
        {
            var cmd = CommandRegistry.Instance.GetCommand(
                nameof(BuildingBlockInfo),
                CommandType.Select
            );
            return cmd +
                   $" WHERE {nameof(BuildingBlockInfo.FlowchartId)}  in (" + String.Join(",", ids.Select(e => $"'{e}'")) + ")";
        }

        /// <summary>
        /// Joins value table to property to block, so a block appears once per matching property.
        /// </summary>
        private string GetSelectQueryByLEntityValue<T>(List<Guid> ids)
            where T : LInfoValueEntity
        {
            // ids must not be empty: with no ids, ids[0] throws.
            var where = ids.Count > 1
                ? " where lv.Value in (" + String.Join(",", ids.Select(e => $"'{e}'")) + ")"
                : $" where lv.{nameof(LInfoValueEntity.Value)} = '{ids[0]}'";

            return $@"Select bbi.*

                    From {typeof(T).Name} as lv 
                    join {nameof(FlowPropertyInfo)} as fpi 
                    join {nameof(BuildingBlockInfo)} as bbi 

                    on lv.{nameof(LInfoValueEntity.Id)} = fpi.{nameof(FlowPropertyInfo.ValueId)}  
                    and fpi.{nameof(FlowPropertyInfo.ParentBuildingBlockId)} = bbi.{nameof(BuildingBlockInfo.Id)}
                     " + where;
        }

        /// <summary>
        /// Blocks of the listed types outside locked flowcharts; only Id and FlowchartId are
        /// filled.
        /// </summary>
        public List<BuildingBlockInfo> GetOcrBuildingBlockIds(IDBSession session, List<Guid> lockedFlows)
        {
            var lockedFlowchartIds = GetLockedFlowchartIds(session, lockedFlows);

            var query = $@"SELECT {nameof(BuildingBlockInfo.Id)}, {nameof(BuildingBlockInfo.FlowchartId)} 
FROM {nameof(BuildingBlockInfo)} 
WHERE {nameof(BuildingBlockInfo.Type)} 
IN ({((int)BuildingBlockType.Ocr)},{((int)BuildingBlockType.Text)}, {((int)BuildingBlockType.Password)}, 
    {((int)BuildingBlockType.Hotkey)}, {((int)BuildingBlockType.Click)}, {((int)BuildingBlockType.Attach)})
AND {nameof(BuildingBlockInfo.FlowchartId)} NOT IN ({string.Join(",", lockedFlowchartIds.Select(e => $"'{e}'"))})";

            return session.Query.Get<BuildingBlockInfo>(session.Connection, query).ToList();
        }

        /// <summary>
        /// Combines flowchart ids of locked flows and subflows; the list may contain duplicates.
        /// </summary>
        private List<Guid> GetLockedFlowchartIds(IDBSession session, List<Guid> lockedFlows)
        {
            var lockedFlowIds = GetLockedFlowIds(session, lockedFlows);
            var lockedSubFlowIds = GetLockedSubFlowIds(session, lockedFlows);
            lockedFlowIds.AddRange(lockedSubFlowIds);
            return lockedFlowIds;
        }

        private List<Guid> GetLockedFlowIds(IDBSession session, List<Guid> lockedFlows)
        {
            var query = $@"SELECT {nameof(FlowInfo.FlowchartId)} 
FROM {nameof(FlowInfo)}
WHERE {nameof(FlowInfo.Id)}
IN ({string.Join(",", lockedFlows.Select(e => $"'{e}'"))})";
            return session.Query.Get<FlowInfo>(session.Connection, query).Select(e => e.FlowchartId).ToList();
        }

        private List<Guid> GetLockedSubFlowIds(IDBSession session, List<Guid> lockedFlows)
        {
            // Subflow rows are read through FlowInfo, so only their FlowchartId is used.
            var query = $@"SELECT {nameof(FlowInfo.FlowchartId)} 
FROM {nameof(SubFlowInfo)}
WHERE {nameof(SubFlowInfo.Id)}
IN ({string.Join(",", lockedFlows.Select(e => $"'{e}'"))})";
            return session.Query.Get<FlowInfo>(session.Connection, query).Select(e => e.FlowchartId).ToList();
        }

        /// <summary>
        /// Only properties whose Key is OcrEngine, for the given block ids.
        /// </summary>
        public List<FlowPropertyInfo> GetOcrBlocksWithPropsByFlowchartId(IDBSession session, List<Guid> bbIds)
        {
            var query = $@"SELECT *
FROM {nameof(FlowPropertyInfo)} fpi
WHERE fpi.{nameof(FlowPropertyInfo.ParentBuildingBlockId)} IN ({String.Join(",", bbIds.Select(e => $"'{e}'"))})
AND fpi.{nameof(FlowPropertyInfo.Key)} = 'OcrEngine'";

            return session.Query.Get<FlowPropertyInfo>(session.Connection, query).ToList();

        }
    }
}

using System;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.Cases;
using PrineRo.Base.DB;
using System.Linq;
using System.Collections.Generic;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    class FlowInfoEntityManager : MainDBSoftDeletableEntityManager<FlowInfo>, IFlowInfoEntityManager
    {
        private const string flowInfo = "FlowInfo";
        public FlowInfoEntityManager(IMainDBSession session) : base(session)
        {
        }

        private readonly string flowTableName = "FlowInfo";
        private readonly string hierarchyItemMetadataName = "HierarchyItemMetadata";
        private readonly string flowIdName = "Id";
        private readonly string flowEnvironmentIdName = "EnvironmentId";
        private readonly string hierarchyItemMetadataIdName = "Id";

        public List<FlowInfo> GetByEnvironmentId(Guid environmentHierarchyId)
        {
            // Returns null rather than an empty list when the query layer returns null.
            var result = Session.Query.Get<FlowInfo>(Session.Connection, GetSelectQueryByEnvironmentId(environmentHierarchyId));
            return result?.ToList();
        }

        public List<FlowInfo> GetByFlowchartId(List<Guid> flowchartIds)
        {
            // A null or empty id list never reaches the database; the caller gets an empty list
            // instead.
            if (flowchartIds != null && flowchartIds.Any())
            {
                var query = GetSelectQueryByFlowchartId(flowchartIds);

                var result = Session.Query.Get<FlowInfo>(Session.Connection, query);
                
                return result?.ToList();
            }
            return new List<FlowInfo>();
        }

        private string GetSelectQueryByFlowchartId(List<Guid> flowchartIds)
        {
            // One id gives an equality test, several give an IN list of quoted ids, e.g. two ids
            // become "in ('a','b')".
            var whereClause = flowchartIds.Count > 1
                                   ? $" where FlowInfo.FlowchartId in ({string.Join(",", flowchartIds.Select(e => $"\'{e}\'"))})"
                                   : $" where {flowInfo}.{nameof(FlowInfo.FlowchartId)} = \'{flowchartIds[0]}\'";

            // The where clause is appended after a space, so the select-all text must end where a
            // WHERE can follow.
            return GetSelectAllQuery() + " " + whereClause;
        }

        private string GetSelectQueryByEnvironmentId(Guid id)
        {
            // The Guid is written into the SQL in single quotes in its default hyphenated text
            // form.
            return $"{this.GetSelectAllQuery()} WHERE {this.flowTableName}.{this.flowEnvironmentIdName} = '{id}'";
        }
    }
}

using PrineRo.DB.Manager.Extentions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.CustomBlocks;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Reads subflow rows for the main database, filtered by the flowcharts they belong to.
    /// </summary>
    internal class SubflowEntityEntityManager : MainDBEntityManager<SubFlowInfo>, ISubflowEntityEntityManager
    {
        public SubflowEntityEntityManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        public List<SubFlowInfo> GetByFlowchartId(List<Guid> flowchartIds)
        {
            // Null or empty input returns an empty list without querying, so
            // GetSelectQueryByFlowchartId can index the first id.
            if (flowchartIds == null || !flowchartIds.Any())
            {
                return new List<SubFlowInfo>();
            }

            var queryConditions = GetSelectQueryByFlowchartId(flowchartIds);

            var result = Session.Query.Get<SubFlowInfo>(Session.Connection, queryConditions);

            return result?.ToList();
        }

        private const string subFlow = "SubFlowInfo";

        private string GetSelectQueryByFlowchartId(List<Guid> flowchartIds)
        {
            // One id uses equality and several use IN; for two ids the clause reads in ('a','b'),
            // each Guid quoted as text.
            var selectionCondition =
                (flowchartIds.Count > 1)
                    ? $" where {subFlow}.{nameof(SubFlowInfo.FlowchartId)} in ({string.Join(",", flowchartIds.Select(e => $"'{e}'"))})"
                    : $" where {subFlow}.{nameof(SubFlowInfo.FlowchartId)} = '{flowchartIds[0]}'";

            var query = GetSelectAllQuery() + "  " + selectionCondition;
            return query;
        }
    }
}

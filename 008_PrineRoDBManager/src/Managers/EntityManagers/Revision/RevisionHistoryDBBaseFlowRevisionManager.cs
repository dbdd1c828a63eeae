using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.RevisionHistory;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers.Revision
{
    internal class RevisionHistoryDBBaseFlowRevisionManager<T> : RevisionHistoryDBEntityManager<T>, IRevisionHistoryDBBaseFlowRevisionManager<T>
        where T : BaseFlowRevision, new()
    {
        public RevisionHistoryDBBaseFlowRevisionManager(PrineRo.Base.DB.IRevisionHistoryDBSession session) : base(session)
        {
        }

        private static readonly string flowRevisionType = typeof(T).Name;
        /// <summary>
        /// Placeholders are doubled braces so the interpolation leaves {0}, {1}, {2} for
        /// string.Format; only rows whose flowchart revision no longer exists are relinked.
        /// </summary>
        public static readonly string LinkBrokenFlowToFlowchartRevisionQuery =
            $@"UPDATE {flowRevisionType} 
            SET FlowchartRevisionId = '{{0}}',
                BlockCount = '{{1}}'
            WHERE {flowRevisionType}.{nameof(BaseFlowRevision.EntityId)} = '{{2}}' 
            AND NOT EXISTS (SELECT *  FROM {nameof(FlowchartRevision)} WHERE
            {nameof(FlowchartRevision)}.Id = {flowRevisionType}.{nameof(BaseFlowRevision.FlowchartRevisionId)} )";

        public List<T> GetByFlowchartRevisionIds(IList<Guid> flowchartRevisionIds)
        {
            // An empty list returns early instead of building IN ().
            if (!flowchartRevisionIds.Any())
            {
                return new List<T>();
            }

            var list = GetStrList(flowchartRevisionIds);

            // SQLite takes the other columns from the row holding MAX(Version), giving the latest
            // revision per flowchart.
            var query = $@"{selectCommand} WHERE FlowchartId IN ({list}) 
                                           GROUP BY FlowchartId 
                                           HAVING MAX(Version);";
            return Session.Query.Get<T>(Session.Connection, query).ToList();
        }

        public void LinkBrokenFlowToFlowchartRevision(T linkedFlowRevision)
        {
            var query = string.Format(LinkBrokenFlowToFlowchartRevisionQuery,
                linkedFlowRevision.FlowchartRevisionId,
                linkedFlowRevision.BlockCount,
                linkedFlowRevision.EntityId);
            // Runs without the session transaction.
            Session.Query.Execute(Session.Connection, query);
        }
    }
}

using System;
using System.Linq;
using System.Collections.Generic;
using PrineRo.DB.SQLite;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.Constants;
using PrineRo.Entities.AutomationRuns;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    internal class AutomationRunItemEntityManager<T> : AutomationRunDBEntityManager<T>, IAutomationRunItemEntityManager<T> where T : BaseAsset, new()
    {
        private static readonly string runIdPropertyName = nameof(BaseAutomationRunItem.AutomationRunId);
        private static readonly string flowIdPropertyName = nameof(BaseAutomationRunItem.FlowId);
        private static readonly string timestampPropertyName = nameof(BaseAutomationRunItem.Timestamp);
        private static readonly string idPropertyName = nameof(BaseAutomationRunItem.Id);

        public AutomationRunItemEntityManager(IAutomationRunDBSession session) : base(session)
        {
        }

        public List<T> GetByFlowId(Guid flowId)
        {
            var result = Session.Query.Get<T>(Session.Connection, GetSelectByFlowIdScript(flowId));
            return result?.ToList();
        }

        private static string GetSelectByFlowIdScript(Guid flowId)
        {
            // The table name is the entity type name, so T must map to a table of the same name
            // with a FlowId column.
            return $"SELECT * FROM {typeof(T).Name} WHERE {flowIdPropertyName} = {flowId.ToRowValue()}";
        }

        public T GetLastByFlowId(Guid flowId)
        {
            // Newest by Timestamp wins; with no rows for the flow the result is the type default.
            var script = $"{GetSelectByFlowIdScript(flowId)} ORDER BY {timestampPropertyName} DESC LIMIT 1";
            var result = Session.Query.GetFirstOrDefault<T>(Session.Connection, script);

            return result;
        }

        public List<T> GetByAutomationRunId(Guid automationRunId)
        {
            var result = Session.Query.Get<T>(Session.Connection,
                $"SELECT * FROM {typeof(T).Name} WHERE {runIdPropertyName} = {automationRunId.ToRowValue()}");
            return result?.ToList();
        }

        public void UpdateStatus(Guid automationRunId, FlowStatusEnum status)
        {
            // Despite the parameter name, the row is matched on the run item's own Id, not on its
            // run id.
            var query =
                $"UPDATE {nameof(AutomationRunItem)} SET " +
                $"{nameof(AutomationRunItem.Status)} = {(int)status}" +
                $" WHERE {nameof(AutomationRunItem.Id)} = '{automationRunId}'";

            // Runs inside the session transaction so it commits or rolls back with the other
            // writes.
            Session.Query.Execute(Session.Connection, query, transaction: Session.Transaction);
        }
        public void DeleteRunItemAndRunIfEmpty(Guid id)
        {
            // The lookup is always against AutomationRunItem, whatever T is; an unknown id ends
            // here with nothing deleted.
            var runItem = Session.Query.Get<AutomationRunItem>(Session.Connection, id).FirstOrDefault();
            if (runItem == null)
            {
                return;
            }

            // Remove run item
            var queryDelete = $@"DELETE FROM {typeof(T).Name}
                            WHERE {idPropertyName} = {id.ToRowValue()}";
            // The item must be deleted before the run check below, or the run would still count as
            // non-empty.
            Session.Query.Execute(Session.Connection, queryDelete, transaction: Session.Transaction);

            // Remove Run if empty
            var queryEmptyRunDelete = $@"DELETE FROM {nameof(AutomationRun)}
                               WHERE {idPropertyName} = {runItem.AutomationRunId.ToRowValue()} AND {idPropertyName} not IN 
                                   (
                                   SELECT  {runIdPropertyName} 
                                   FROM    {typeof(T).Name} 
                                   WHERE {runIdPropertyName} = {runItem.AutomationRunId.ToRowValue()}
                                   )";
            // The run is removed only when no row in the item table still points at it, so
            // deleting the last item removes its run too.
            Session.Query.Execute(Session.Connection, queryEmptyRunDelete, transaction: Session.Transaction);
        }

        public void UpdateStatusAndResolution(Guid automationRunId, FlowStatusEnum status, int width, int height)
        {
            // Status and resolution change in one statement, so readers never see a new status
            // with an old resolution.
            var query =
                $@"UPDATE {nameof(AutomationRunItem)} SET 
                                {nameof(AutomationRunItem.Status)} = {(int)status}, 
                                {nameof(AutomationRunItem.ResolutionWidth)} = {width}, 
                                {nameof(AutomationRunItem.ResolutionHeight)} = {height}
                            WHERE {nameof(AutomationRunItem.Id)} = '{automationRunId}'";

            Session.Query.Execute(Session.Connection, query, transaction: Session.Transaction);
        }
    }
}

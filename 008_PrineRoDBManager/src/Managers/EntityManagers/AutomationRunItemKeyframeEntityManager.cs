using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Keyframe rows are keyed by the run item they belong to; T names the table.
    /// </summary>
    internal class AutomationRunItemKeyframeEntityManager<T> : KeyframeDBEntityManager<T>
        , IEntityOfAutomationRunItemManager<T> where T : BaseAsset, new()
    {
        protected readonly string runItemIdPropertyName = nameof(BaseAutomationRunItemKeyframe.AutomationRunItemId);
        protected readonly string idName = nameof(BaseAutomationRunItemKeyframe.Id);
        protected readonly string idPropertyName = nameof(BaseAutomationRunItemKeyframe.Id);
        protected readonly string keyframeTableName = "AutomationRunItemKeyframe";
        protected readonly string keyframeIdPropertyName = $"{nameof(BaseAutomationRunItemKeyframe.AutomationRunItemId)}";

        public AutomationRunItemKeyframeEntityManager(IKeyframeDBSession session) : base(session)
        {
        }

        /// <summary>
        /// The argument is matched against AutomationRunItemId, so it is a run item id despite its
        /// name.
        /// </summary>
        public List<T> GetByAutomationRunItemId(Guid automationRunId)
        {
            var result = Session.Query.Get<T>(Session.Connection,
                $"SELECT * FROM {typeof(T).Name} WHERE {runItemIdPropertyName} = '{automationRunId}'");
            return result?.ToList();
        }

        public List<T> GetByAutomationRunItemIds(ICollection<Guid> automationRunId)
        {
            // The ids are matched against the Id column, not against AutomationRunItemId.
            return Session.Query.Get<T, Guid>(Session.Connection, idName, automationRunId).ToList();
        }

        /// <summary>
        /// Removes every keyframe row of the given run item; a run item with none deletes nothing.
        /// </summary>
        public virtual void DeleteByRunItemIds(Guid runItemId)
        {
            var query = $@"DELETE FROM {typeof(T).Name}
                            WHERE {runItemIdPropertyName} = {runItemId.ToRowValue()}";
            Session.Query.Execute(Session.Connection, query, transaction: Session.Transaction);
        }
    }

    /// <summary>
    /// Screenshot rows are reached through the AutomationRunItemKeyframe table rather than by a run
    /// item column of their own.
    /// </summary>
    internal class AutomationRunItemScreenshotKeyframeEntityManager : AutomationRunItemKeyframeEntityManager<ScreenshotAutomationRunItemKeyframe>
    {
        public AutomationRunItemScreenshotKeyframeEntityManager(IKeyframeDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Screenshot rows sharing an Id with a keyframe of the run item are deleted; the keyframe
        /// rows themselves stay.
        /// </summary>
        public override void DeleteByRunItemIds(Guid runItemId)
        {
            var query = $@"DELETE FROM {typeof(ScreenshotAutomationRunItemKeyframe).Name}
                            WHERE {idPropertyName} IN 
                                (SELECT Id FROM {keyframeTableName}
                                 WHERE {keyframeIdPropertyName} = {runItemId.ToRowValue()})";
            Session.Query.Execute(Session.Connection, query, transaction: Session.Transaction);
        }
    }
}

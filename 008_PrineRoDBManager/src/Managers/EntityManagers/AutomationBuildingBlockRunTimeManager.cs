using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities.RunTime;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    internal class AutomationBuildingBlockRunTimeManager : AutomationRunDBEntityManager<BuildingBlockRunTimeEntity>,
        IEntityOfAutomationRunItemManager<BuildingBlockRunTimeEntity>
    {
        /// <summary>
        /// Column name is written out as text, so it must be kept in step with the stored table.
        /// </summary>
        protected readonly string runItemIdPropertyName = "AutomationRunItemId";
        protected readonly string idName = nameof(BuildingBlockRunTimeEntity.Id);
        protected readonly string tableName = nameof(BuildingBlockRunTimeEntity);

        public AutomationBuildingBlockRunTimeManager(IAutomationRunDBSession session) : base(session)
        {
        }

        public List<BuildingBlockRunTimeEntity> GetByAutomationRunItemId(Guid automationRunId)
        {
            var result = Session.Query.Get<BuildingBlockRunTimeEntity>(Session.Connection,
                $"SELECT * FROM {tableName} WHERE {runItemIdPropertyName} = '{automationRunId}'");
            return result?.ToList();
        }

        public List<BuildingBlockRunTimeEntity> GetByAutomationRunItemIds(ICollection<Guid> automationRunId)
        {
            // The ids are matched against the entity Id column, not against AutomationRunItemId.
            return Session.Query.Get<BuildingBlockRunTimeEntity, Guid>(Session.Connection, idName, automationRunId).ToList();
        }

        /// <summary>
        /// All timing rows of one run item go in a single statement, inside the session
        /// transaction.
        /// </summary>
        public virtual void DeleteByRunItemIds(Guid runItemId)
        {
            var query = $@"DELETE FROM {tableName}
                            WHERE {runItemIdPropertyName} = {runItemId.ToRowValue()}";
            Session.Query.Execute(Session.Connection, query, transaction: Session.Transaction);
        }
    }
}

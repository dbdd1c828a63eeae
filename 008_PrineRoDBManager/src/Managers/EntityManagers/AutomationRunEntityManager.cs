using System;
using System.Collections.Generic;
using System.Linq;

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;


namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Run queries for any asset table that has a ScheduleId column.
    /// </summary>
    internal class AutomationRunEntityManager<T> :
            AutomationRunDBEntityManager<T>,
            IAutomationRunEntityManager<T>
        where T : BaseAsset, new()
    {
        private static readonly string scheduleIdPropertyName = "ScheduleId";

        public AutomationRunEntityManager(IAutomationRunDBSession session) : base(session)
        {
        }

        public List<T> GetRunsByScheduleId(Guid scheduleId)
        {

            // ToRowValue formats the guid as a value for the SQL text; the table name comes from
            // T.
            string cmd = $"SELECT * FROM {typeof(T).Name} WHERE {scheduleIdPropertyName} = {scheduleId.ToRowValue()}";

            var result = Session.Query.Get<T>(Session.Connection, cmd);
            return result?.ToList();
        }


    }
}

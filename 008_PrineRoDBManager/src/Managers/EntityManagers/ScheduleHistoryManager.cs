using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities.Schedules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Reads history rows of one schedule, newest first.
    /// </summary>
    internal class ScheduleHistoryManager<T> : BaseScheduleEntityManager<T> where T : ScheduleHistory, new()
    {
        public ScheduleHistoryManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        public override List<T> GetLimited(Guid scheduleId, int? limit)
        {
            // DESC order makes a LIMIT keep the most recent rows; with a limit of 5, the five
            // latest runs.
            var query = $"SELECT * FROM {typeof(T).Name} WHERE {idScheduleName} = '{scheduleId}' ORDER BY DateTime DESC";
            if (limit.HasValue)
            {
                // A null limit returns all rows.
                query = $"{query} LIMIT {limit.Value}";
            }
            var result =
                Session.Query.Get<T>(Session.Connection, query);

            return result?.ToList();
        }
    }
}

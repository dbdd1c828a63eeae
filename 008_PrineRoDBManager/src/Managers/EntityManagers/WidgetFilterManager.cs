using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.Abstraction.Filters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Filter rows for widgets, one table per filter type, keyed by AssetId.
    /// </summary>
    internal class WidgetFilterManager<T> : MainDBEntityManager<T>, IWidgetFilterManager<T> where T : HierarchyFilter, new()
    {
        private static readonly string idPropertyName = nameof(HierarchyFilter.AssetId);

        public WidgetFilterManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        /// <summary>
        /// AssetId holds the widget id here, so all filters of that widget are returned.
        /// </summary>
        public List<T> GetByWidgetId(Guid widgetId)
        {
            var result =
                Session.Query.Get<T>(Session.Connection, $"SELECT * FROM {typeof(T).Name} WHERE {idPropertyName} = '{widgetId}'");

            return result?.ToList();
        }

        public void Insert(List<T> assets)
        {
            // Inserts one row at a time through the single-entity Insert.
            assets.ForEach(Insert);
        }

        public void DeleteByWidgetId(Guid widgetId)
        {
            // Runs in the session transaction, so it rolls back with it.
            this.Session.Query.Execute(this.Session.Connection, $"DELETE FROM {typeof(T).Name} WHERE {idPropertyName} = '{widgetId}'", null, this.Session.Transaction);
        }
    }
}

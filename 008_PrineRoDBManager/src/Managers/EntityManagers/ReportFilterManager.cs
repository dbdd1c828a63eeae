using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities.Reports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Filter rows for reports, one table per filter type, with AssetId holding the report id.
    /// </summary>
    internal class ReportFilterManager<T> : MainDBEntityManager<T>, IReportFilterManager<T> where T : ReportAssetFilter, new()
    {
        private static readonly string idPropertyName = nameof(ReportAssetFilter.AssetId);

        public ReportFilterManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        public List<T> GetByReportId(Guid reportId)
        {
            var result =
                Session.Query.Get<T>(Session.Connection, $"SELECT * FROM {typeof(T).Name} WHERE {idPropertyName} = '{reportId}'");

            return result?.ToList();
        }

        public void DeleteByReportId(Guid reportId)
        {
            // Deletes every filter of this type for the report inside the session transaction.
            this.Session.Query.Execute(this.Session.Connection, $"DELETE FROM {typeof(T).Name} WHERE {idPropertyName} = '{reportId}'", null, this.Session.Transaction);
        }
    }
}

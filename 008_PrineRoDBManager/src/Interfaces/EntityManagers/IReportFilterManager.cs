using System;
using System.Collections.Generic;
using PrineRo.Entities.Reports;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for filters that belong to a report, read and deleted per report.
    /// </summary>
    public interface IReportFilterManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : ReportAssetFilter, new()
    {
        List<T> GetByReportId(Guid reportId);

        void DeleteByReportId(Guid reportId);
    }
}

using System;
using System.Collections.Generic;
using PrineRo.Entities.RevisionHistory;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Revision data access for flow revisions that are tied to a flowchart revision.
    /// </summary>
    public interface IRevisionHistoryDBBaseFlowRevisionManager<T>: IRevisionHistoryDBEntityManager<T> where T : BaseFlowRevision, new()
    {
        List<T> GetByFlowchartRevisionIds(IList<Guid> flowchartRevisionIds);

        /// <summary>
        /// Attaches a flow revision that lacks its flowchart revision link to one.
        /// </summary>
        void LinkBrokenFlowToFlowchartRevision(T linkedFlowRevision);
    }
}

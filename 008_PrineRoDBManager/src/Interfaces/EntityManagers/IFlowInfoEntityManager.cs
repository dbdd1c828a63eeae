using System;
using System.Collections.Generic;
using PrineRo.Entities.Cases;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IFlowInfoEntityManager : IBaseEntityManager<FlowInfo>
    {
        /// <summary>
        /// Returns the flows bound to one environment.
        /// </summary>
        List<FlowInfo> GetByEnvironmentId(Guid environmentHierarchyId);

        List<FlowInfo> GetByFlowchartId(List<Guid> flowchartIds);
    }
}

using System;
using System.Collections.Generic;
using PrineRo.Entities.CustomBlocks;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{

    /// <summary>
    /// Data access for subflow info, fetched in bulk by flowchart ids.
    /// </summary>
    public interface ISubflowEntityEntityManager : IBaseEntityManager<SubFlowInfo>, IBaseDBSessionManager
    {
        List<SubFlowInfo> GetByFlowchartId(List<Guid> flowchartIds);
    }
}

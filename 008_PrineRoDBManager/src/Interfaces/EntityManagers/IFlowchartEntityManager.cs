using System;
using System.Collections.Generic;
using Calvanix.Models.Models.UsingConfirmation;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.LValues;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for flowcharts, combined with session handling so callers can run these queries
    /// inside one shared database session.
    /// </summary>
    public interface IFlowchartEntityManager : IBaseEntityManager<Flowchart>, IBaseDBSessionManager
    {
        /// <summary>
        /// T selects which kind of value info is searched, and TFlowchartHandler selects which
        /// flowcharts count as using it.
        /// </summary>
        List<FlowItemDependency> GetFlowsWithLValueInfos<T, TFlowchartHandler>(List<Guid> valueIds) where T : LInfoValueEntity
                                                                                                    where TFlowchartHandler : IFlowchartHandler;


        /// <summary>
        /// Finds the flows that use any of the given ids as a subflow, reported as dependency
        /// items.
        /// </summary>
        List<FlowItemDependency> GetFlowsWithUsageSubflow<TFlowchartHandler>(List<Guid> valueIds) where TFlowchartHandler : IFlowchartHandler;

        /// <summary>
        /// Builds tree hierarchy items for the given flowcharts, limited to value infos of type T.
        /// </summary>
        List<FlowTreeHierarchyItem> GetInfoHierarchiesByFlowchartIdAndType<T, TFlowchartHandler>(List<Guid> flowchartIds) where T : LInfoValueEntity
                                                                                                                         where TFlowchartHandler : IFlowchartHandler;

        /// <summary>
        /// Builds tree hierarchy items showing the subflows used by the given flowcharts.
        /// </summary>
        List<FlowTreeHierarchyItem> GetSubflowHierarchyByFlowchartIds<TFlowchartHandler>(List<Guid> flowchartIds) where TFlowchartHandler : IFlowchartHandler;
    }
}

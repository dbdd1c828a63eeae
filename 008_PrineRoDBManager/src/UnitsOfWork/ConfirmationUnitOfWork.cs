using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.CustomBlocks;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Checks whether a subflow can be placed in a flowchart without the target ending up nested
    /// inside itself.
    /// </summary>
    public static class ConfirmationUnitOfWork
    {
        public static bool CanAddSubflowToFlowchart(IDBSession session, Guid subflowId, Guid targetFlowchartId)
        {
            var buildingBlockManager = DBContainer.GetManager<IBuildingBlockEntityManager>(session);
            var subflowmanager = DBContainer.GetManager<IBaseEntityManager<SubFlowInfo>>(session);

            var subflow = subflowmanager.Get(subflowId);
            if (subflow == null)
            {
                // An unknown subflow has no content to nest, so nothing can form a cycle.
                return true;
            }

            if (subflow.FlowchartId == targetFlowchartId)
            {
                return false;
            }

            var flowchartIds = new List<Guid>() { subflow.FlowchartId };

            return CanAddSubflowToFlowchart(buildingBlockManager, flowchartIds, subflowmanager, targetFlowchartId);
        }

        private static bool CanAddSubflowToFlowchart(IBuildingBlockEntityManager buildingBlockManager, List<Guid> flowchartIds,
            IBaseEntityManager<SubFlowInfo> subflowmanager, Guid targetFlowchartId)
        {
            // Widens the reached set by one level of nesting per call: blocks in the flowcharts
            // reached so far that carry a TemplateId are subflow references.
            var templates = buildingBlockManager
                .GetByFlowchartId(flowchartIds)
                .Where(e => e.TemplateId.HasValue)
                .ToList();

            if (!templates.Any())
            {
                return true;
            }

            // Duplicate template references are collapsed so each subflow is loaded once per
            // level.
            var subFlows = subflowmanager.Get(templates.Select(e => e.TemplateId.Value).Distinct().ToList());
            var childFlowchartIds = subFlows.Select(e => e.FlowchartId).ToList();

            // Reaching the target flowchart at any depth means the target would contain itself.
            if (childFlowchartIds.Contains(targetFlowchartId))
            {
                return false;
            }

            // Recursion ends when a level reaches no flowchart that was not already visited, so a
            // cycle already present among the stored subflows also ends it.
            var newFlowchartIds = childFlowchartIds.Except(flowchartIds).ToList();
            if (!newFlowchartIds.Any())
            {
                return true;
            }

            return CanAddSubflowToFlowchart(buildingBlockManager, flowchartIds.Concat(newFlowchartIds).ToList(), subflowmanager, targetFlowchartId);
        }
    }
}

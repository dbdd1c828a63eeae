using System;
using PrineRo.Entities;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Enums;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.BuildingBlocks.Module;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks
{
    /// <summary>
    /// Queues a module building block's flowchart and its sub-flow info for import.
    /// </summary>
    internal static class ModuleBBsImport
    {
        public static ProjectImportData GetImportData(Guid parentId, EnumAssetHierarchyType parentType, ModuleBuildingBlockM model, Guid? templateId, ProjectImportQueue projectImportQueue)
        {
            // The sub-flow, flowchart and metadata records go into the first queue of the matching
            // tuples. templateId is passed through to Build.
            return FlowchartImport.BuildData<SubFlowInfo>(model.Flowchart, parentId, parentType, projectImportQueue.SubFlowInfo.Item1, projectImportQueue.Flowchart.Item1, projectImportQueue.Metadata.Item1, b => b.Build(model, templateId), projectImportQueue);
        }
    }
}

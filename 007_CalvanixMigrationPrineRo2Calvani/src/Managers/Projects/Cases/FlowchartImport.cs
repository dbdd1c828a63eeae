using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;
using PrineRo.Common.Extensions;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Models.Factories;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Cases;
using Newtonsoft.Json;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases
{
    /// <summary>
    /// Shared import step for anything that is stored as a flowchart.
    /// </summary>
    internal class FlowchartImport
    {
        /// <summary>
        /// The caller supplies the queues and a build function, so cases and other flowchart assets
        /// share this path while each fills its own info queue.
        /// </summary>
        public static ProjectImportData BuildData<TInfo>(FlowchartM flowchartModel, Guid parentId, EnumAssetHierarchyType parentType, ConcurrentQueue<TInfo> flowInfoQueue, 
            ConcurrentQueue<Flowchart> flowchartQueue, ConcurrentQueue<HierarchyItemMetadata> metadataQueue, Func<FlowchartFromModelBuilder, (TInfo Info, Flowchart Flow)> flowchartBuildFunc, ProjectImportQueue projectImportQueue)
        where TInfo : Asset, IFlowchartHandler
        {
            var flowchartBuilder = new FlowchartFromModelBuilder();
            var flowchartInfo = flowchartBuildFunc(flowchartBuilder);

            flowInfoQueue.Enqueue(flowchartInfo.Info);
            flowchartQueue.Enqueue(flowchartInfo.Flow);

            // The hierarchy item is created from the built info, after the build function has run,
            // so it needs the info that step produces.
            var hierarchy = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItem(flowchartInfo.Info, parentId);

            projectImportQueue.Hierarchy.Item1.Enqueue(hierarchy);
            var importDataTasks = new List<Task>
            {
                Task.Run(() =>
                {
                    var metadata = FlowTreeHierarchyItemUnitOfWork.CreateHierarchyItemMetadata(hierarchy);
                    metadataQueue.Enqueue(metadata);
                })
            };

            // Group building blocks are collected at once on the calling thread and returned as
            // dependency data for the caller to import.
            var dependecyData = GroupBBsImport.GetImportDataForGroupBuildingBlocks(hierarchy, flowchartInfo.Flow, flowchartModel, projectImportQueue);

            return new ProjectImportData
            {
                ParentType = parentType,
                Hierarchy = hierarchy,
                DependencyImportData = dependecyData,
                ImportDataTasks = importDataTasks
            };
        }

    }
}

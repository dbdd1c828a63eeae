using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Enums;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.FlowProperties;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Calvanix.Common.Constants;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks
{
    /// <summary>
    /// Group building blocks are imported as module building blocks, after template flow properties
    /// have been de-duplicated.
    /// </summary>
    internal static class GroupBBsImport
    {
        /// <summary>
        /// Shared across groups and runs in the process: a template id maps to the first group that
        /// kept a property for it.
        /// </summary>
        public static ConcurrentDictionary<Guid, Guid> TemplateFlowPropertyIds = new ConcurrentDictionary<Guid, Guid>();

        public static List<ProjectImportData> GetImportDataForGroupBuildingBlocks(FlowTreeHierarchyItem hierarchy, Flowchart flowchart, FlowchartM modelFlowchart, ProjectImportQueue projectImportQueue)
        {
            return modelFlowchart.BuildingBlockMs.OfType<GroupBuildingBlockM>().Select(b => {
                // A header property found here always gets a fresh id, so it never matches a
                // flowchart property below.
                ModuleHeaderFlowProperty moduleHeaderFlowProperty = b.FlowProperties.OfType<ModuleHeaderFlowProperty>().FirstOrDefault();
                if (moduleHeaderFlowProperty != null)
                { 
                    moduleHeaderFlowProperty.Id = Guid.NewGuid();
                }
                var removeIds = new List<Guid>();
                b.FlowProperties.ForEach(fp => {
                    var flowchartProperty = flowchart.FlowProperties.FirstOrDefault(p => p.Id.Equals(fp.Id));
                    if (flowchartProperty != null)
                    {
                        if (flowchartProperty.TemplateId.HasValue)
                        {

                            // The first group to use a template keeps the property, re-keyed to
                            // the template id. Later groups drop it.
                            Guid templateId = flowchartProperty.TemplateId.Value;
                            if (!TemplateFlowPropertyIds.ContainsKey(templateId))
                            { 
                                // Changing Id here changes what the RemoveAll below compares
                                // against. Only ids collected in removeIds are removed.
                                fp.Id = templateId;
                                TemplateFlowPropertyIds.TryAdd(templateId, b.Id);
                            }
                            else
                                removeIds.Add(fp.Id);
                        }
                    }
                });
                // Removal happens after the loop because the list cannot be modified while ForEach
                // runs over it.
                b.FlowProperties.RemoveAll(fp => removeIds.Contains(fp.Id));

                // If no matching group block exists, the template id passed on is null.
                BuildingBlockInfo buildingBlockInfo = flowchart.BuildingBlocks.Where(bb => bb.Type == BuildingBlockEnum.SubFlow).FirstOrDefault(bb => b.Id.Equals(bb.Id));
                return GetImportData(hierarchy.Id, hierarchy.Type, b, buildingBlockInfo?.TemplateId, projectImportQueue);
            }).ToList();
        }

        public static ProjectImportData GetImportData(Guid parentId, EnumAssetHierarchyType parentType, GroupBuildingBlockM model, Guid? templateId, ProjectImportQueue projectImportQueue)
        {
            //NOTE: Simply reusing the ModuleBuildingBlock building block logic.
            return ModuleBBsImport.GetImportData(parentId, parentType, model, templateId, projectImportQueue);
        }
    }
}

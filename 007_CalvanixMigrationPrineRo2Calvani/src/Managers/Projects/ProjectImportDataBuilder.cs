using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.DataFiles;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.DesktopElements;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Folders;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.InteractiveImages;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.WebElements;
using System;
using System.Collections.Generic;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects
{
    /// <summary>
    /// Maps each exported item kind, keyed by the Type values in ImportDataTypes, to the routine
    /// that turns its JSON import data into ProjectImportData; every builder receives the shared
    /// ProjectImportQueue as well.
    /// </summary>
    static class ProjectImportDataBuilder
    {
        /// <summary>
        /// A lookup for a kind that has no entry here throws KeyNotFoundException through the
        /// indexer, so callers that can meet other kinds should use TryGetValue. The dictionary is
        /// filled once in the static initializer, but it is still a mutable public instance, so any
        /// code can add or replace entries.
        /// </summary>
        public static readonly Dictionary<Type, Func<JsonImportData, ProjectImportQueue, ProjectImportData>> ImportDataBuilders = new Dictionary<Type, Func<JsonImportData, ProjectImportQueue, ProjectImportData>>()
        {
            {
                ImportDataTypes.ProjectType,
                (jsonImportData, projectImportQueue) =>
                {
                    return ProjectImport.GetImportData(
                        jsonImportData.ParentId,
                        jsonImportData.ParentHierarchyType,
                        (PrineRo.Models.Models.Cases.ProjectM)jsonImportData.Model,
                        jsonImportData.JsonPath,
                        projectImportQueue);
                }
            },
            {
                ImportDataTypes.FolderType,
                (jsonImportData, projectImportQueue) =>
                {
                    return FolderImport.GetImportData(
                        jsonImportData.ParentId,
                        jsonImportData.ParentHierarchyType,
                        (PrineRo.Models.Models.Assets.FolderM)jsonImportData.Model,
                        jsonImportData.JsonPath,
                        projectImportQueue);
                }
            },
            {
                ImportDataTypes.DesktopElementType,
                (jsonImportData, projectImportQueue) =>
                {
                    // Desktop and web elements take JsonPath first and also receive the raw
                    // JObject, so their argument order differs from the project and folder
                    // builders, which take JsonPath after Model.
                    return DesktopElementsImport.GetImportData(
                        jsonImportData.JsonPath,
                        jsonImportData.JObject,
                        jsonImportData.ParentId,
                        jsonImportData.ParentHierarchyType,
                        (PrineRo.Models.Models.DesktopUI.Elements.DesktopElementM)jsonImportData.Model,
                        projectImportQueue);
                }
            },
            {
                ImportDataTypes.WebElementType,
                (jsonImportData, projectImportQueue) =>
                {
                    return WebElementsImport.GetImportData(
                        jsonImportData.JsonPath,
                        jsonImportData.JObject,
                        jsonImportData.ParentId,
                        jsonImportData.ParentHierarchyType,
                        (PrineRo.Models.Models.Web.Elements.WebElementM)jsonImportData.Model,
                        projectImportQueue);
                }
            },
            {
                ImportDataTypes.InteractiveImageType,
                (jsonImportData, projectImportQueue) =>
                {
                    // Interactive images and data files are built without the JObject and get only
                    // the path, the parent and the model.
                    return InteractiveImagesImport.GetImportData(
                        jsonImportData.JsonPath,
                        jsonImportData.ParentId,
                        jsonImportData.ParentHierarchyType,
                        (PrineRo.Models.Models.Cases.InteractiveImageM)jsonImportData.Model,
                        projectImportQueue);
                }
            },
            {
                ImportDataTypes.DataFileType,
                (jsonImportData, projectImportQueue) =>
                {
                    return DataFilesImport.GetImportData(
                        jsonImportData.JsonPath,
                        jsonImportData.ParentId,
                        jsonImportData.ParentHierarchyType,
                        (PrineRo.Models.Models.DataFiles.DataFileM)jsonImportData.Model,
                        projectImportQueue);
                }
            },
            {
                ImportDataTypes.SubFlowType,
                (jsonImportData, projectImportQueue) =>
                {
                    // Sub-flows and flows receive the JObject first and JsonPath fifth. Keep this
                    // order when editing, because mixing up same-typed arguments may still
                    // compile.
                    return CustomBBsImport.GetImportData(
                        jsonImportData.JObject,
                        jsonImportData.ParentId,
                        jsonImportData.ParentHierarchyType,
                        (PrineRo.Models.Models.BuildingBlocks.Module.CustomBuildingBlockM)jsonImportData.Model,
                        jsonImportData.JsonPath,
                        projectImportQueue);
                }
            },
            {
                ImportDataTypes.FlowType,
                (jsonImportData, projectImportQueue) =>
                {
                    return CasesImport.GetImportData(
                        jsonImportData.JObject,
                        jsonImportData.ParentId,
                        jsonImportData.ParentHierarchyType,
                        (PrineRo.Models.Models.Cases.CaseM)jsonImportData.Model,
                        jsonImportData.JsonPath,
                        projectImportQueue);
                }
            },
        };
    }
}

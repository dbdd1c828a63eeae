using PrineRo.Models.Models.Cases;
using System;
using System.Collections.Concurrent;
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
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases
{
    using Entities = Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;

    /// <summary>
    /// Imports a case from the exported JSON as a flow.
    /// </summary>
    internal static class CasesImport
    {
        public static ProjectImportData GetImportData(JObject jObject, Guid parentId, EnumAssetHierarchyType parentType, CaseM model, string jsonPath, ProjectImportQueue projectImportQueue)
        {
            // The title is adjusted from the JSON path before the build, and no word substitutions
            // are applied here.
            model.Title = TitleHelper.Get(model.Title, jsonPath);
            // Cases use the shared FlowInfo, Flowchart and Metadata queues of the import queue.
            return FlowchartImport.BuildData(model.Flowchart, parentId, parentType, projectImportQueue.FlowInfo.Item1, projectImportQueue.Flowchart.Item1,
                projectImportQueue.Metadata.Item1, b => b.Build(model), projectImportQueue);
        }
    }
}

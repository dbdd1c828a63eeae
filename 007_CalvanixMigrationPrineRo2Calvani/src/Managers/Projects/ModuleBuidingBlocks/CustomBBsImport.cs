using System;
using System.Collections.Concurrent;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Models.Models.BuildingBlocks.Module;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.InteractiveImages;
using PrineRo.Models.Converters;
using PrineRo.Models.Factories;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.BuildingBlocks;
using Calvanix.Models.Models.BuildingBlocks;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks
{
    /// <summary>
    /// Entry point for importing one custom building block from the exported JSON; the block is
    /// stored as a module building block after its title is adjusted.
    /// </summary>
    internal static class CustomBBsImport
    {
        public static ProjectImportData GetImportData(JObject jObject, Guid parentId, EnumAssetHierarchyType parentType,
            CustomBuildingBlockM model, string jsonPath, ProjectImportQueue projectImportQueue)
        {
            // The title is rewritten with the sub-flow vocabulary before the model is handed on,
            // so the stored block already carries the new wording.
            model.Title = TitleHelper.Get(model.Title, jsonPath, CustomBBsMapper.ReplaceWords, false);
            return ModuleBBsImport.GetImportData(parentId, parentType, model, model.Id, projectImportQueue);
        }
    }
}

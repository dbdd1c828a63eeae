using System;
using System.Collections.Concurrent;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Tasks;
using PrineRo.Entities.BusinessEntities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks.Placeholders;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks.Placeholders.PlaceholderManagers;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.Comparers;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Models.Converters;
using PrineRo.Models.Converters.UpgradeImportJson;
using PrineRo.Models.Converters.UpgradeImportJson.UpgradeBBs;
using PrineRo.Models.Converters.Utils;
using PrineRo.Models.Factories;
using PrineRo.Models.Mapper.Model;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.BuildingBlocks;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using Calvanix.Common.Extensions;
using Calvanix.Common.Helpers;
using Calvanix.Models.Handlers.Json.Wrapper;
using Calvanix.Models.Models.BlockCategories;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.InteractiveImages
{
    /// <summary>
    /// Converts an exported interactive image model into its stored info record.
    /// </summary>
    internal static class InteractiveImagesMapper
    {
        public static InteractiveImageInfo Map(InteractiveImageM model, string jsonPath)
        {
            var interactiveImageInfo = new InteractiveImageInfo();

            interactiveImageInfo.Id = model.Id;
            // Id and RawId are both the model id, and the picture sources are keyed by RawId.
            interactiveImageInfo.RawId = model.Id;
            
            interactiveImageInfo.Type = EnumAssetHierarchyType.InteractiveImage;
            // The title is adjusted from the JSON path with no word substitutions, unlike cases
            // and custom blocks.
            interactiveImageInfo.Title = TitleHelper.Get(model.Title, jsonPath);
            interactiveImageInfo.Description = model.Description;
            interactiveImageInfo.DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset());
            interactiveImageInfo.DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset());
         
            // Infinite click coordinates are passed through SkipInfinity so they are not stored as
            // they were exported.
            interactiveImageInfo.ClickPointX = model.ClickPoint.X.SkipInfinity();
            interactiveImageInfo.ClickPointY = model.ClickPoint.Y.SkipInfinity();
            
            return interactiveImageInfo;
        }
    }
}

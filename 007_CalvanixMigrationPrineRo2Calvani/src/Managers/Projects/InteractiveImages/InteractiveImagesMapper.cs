using System;
using System.Collections.Concurrent;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Models.Converters;
using PrineRo.Models.Factories;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.BuildingBlocks;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Common.Extensions;
using PrineRo.Common.Helpers;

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

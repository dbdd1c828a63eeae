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

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.InteractiveImages
{
    /// <summary>
    /// Builds the stored collection record for an interactive image folder.
    /// </summary>
    internal static class InteractiveImageCollectionMapper
    {
        /// <summary>
        /// Identity and text come from the hierarchy metadata, while the timestamps come from the
        /// folder model.
        /// </summary>
        public static ImageCollectionInfo Map(FolderM model, HierarchyItemMetadata metadata)
        {
            var assetImageInfo = new ImageCollectionInfo();
            assetImageInfo.Id = metadata.Id;
            assetImageInfo.Title = metadata.Title;
            assetImageInfo.Description = metadata.Description;
            assetImageInfo.Type = metadata.Type;
            // The timestamps are normalised to UTC with a zero offset before wrapping, so a stored
            // date does not depend on the local zone of the export.
            assetImageInfo.DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset());
            assetImageInfo.DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset());
            return assetImageInfo;
        }
    }
}

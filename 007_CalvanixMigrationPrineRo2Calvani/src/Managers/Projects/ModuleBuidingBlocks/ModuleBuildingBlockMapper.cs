using System;
using System.Linq;
using PrineRo.Entities;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Enums;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Common.Extensions;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors;
using Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Entities;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks
{
    /// <summary>
    /// Converts a module building block model into a sub-flow entity for the newer format.
    /// </summary>
    internal static class ModuleBuildingBlockMapper
    {
        /// <summary>
        /// id becomes both the sub-flow Id and the parent building block id of every flow property.
        /// </summary>
        public static SubFlowInfo ToEntity(ModuleBuildingBlockM model, Guid id)
        {
            var entity = new SubFlowInfo
            {
                Id = id,
                Type = EnumAssetHierarchyType.SubFlow,
                Title = model.Title,
                Description = model.Description,
                DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset()),
                DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset()),
                FlowchartId = model.Flowchart.Id,
                FlowProperties = Enumerable.Range(0, model.FlowProperties.Count).Select<int, FlowPropertyInfo>(i => {
                    // The index i is kept so each property's position is passed to the converter.
                    // Example: the third property gets order 2.
                    var fpm = model.FlowProperties[i];
                    if (fpm is ITemplateId itemplate)
                    {
                        // This clears the template link on the source model itself, not on a copy,
                        // so later readers of the model also see Guid.Empty.
                        if (!itemplate.TemplateId.Equals(Guid.Empty))
                            itemplate.TemplateId = Guid.Empty;
                    }
                    FlowPropertyInfo propertyEntity = FlowPropertyConverterHelper.GetPropertyEntity(null, id, fpm, i, saveValue: false);
                    propertyEntity.ParentBuildingBlockId = id;
                    return propertyEntity;
                }).ToList()
            };
            return entity;
        }
    }
}

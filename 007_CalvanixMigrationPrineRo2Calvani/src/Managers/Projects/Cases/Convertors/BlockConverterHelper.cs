using PrineRo.Entities;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.BuildingBlocks.Module;
using Calvanix.Common.Constants;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors
{
  internal class BlockConverterHelper
  {
    public static BuildingBlockInfo ToEntity( IBuildingBlockM block )
    {
      // Throws KeyNotFoundException for a block type with no entry in CaseTypeMap.BBsTypeMapper,
      // so every migrated block class must be registered there.
      BuildingBlockEnum buildingBlockEnum = BuildingBlockEntytyTypeRegistry.GetBlockEntityType( block.GetType() );
      return new BuildingBlockInfo
      {
        Id               = block.Id,
        Type             = buildingBlockEnum,
        IsExpanded       = block.IsExpanded,
        TemplateId       = ( block as CustomBuildingBlockM )?.TemplateId,
        Title            = block.Title,
        XPosition        = block.Position.X,
        YPosition        = block.Position.Y,
        Width            = ( block as BuildingBlockBase )?.Width ?? 0d,
      };
    }
  }
}

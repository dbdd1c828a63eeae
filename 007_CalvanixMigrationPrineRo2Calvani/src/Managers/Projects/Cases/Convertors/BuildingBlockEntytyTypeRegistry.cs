using System;
using PrineRo.Entities;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.BuildingBlocks;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.BuildingBlocks.Variables;
using Calvanix.Common.Constants;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors
{
  internal class BuildingBlockEntytyTypeRegistry
  {
    public static FlowPropertyEnum GetPropertyEntityType( Type type )
    {
      // Lookup by exact runtime type; a subclass of a mapped type is not found and the indexer
      // throws.
      return CaseTypeMap.FlowPropertiesTypeMapper[type].Item2;
    }

    public static BuildingBlockEnum GetBlockEntityType( Type type )
    {
      // Same exact-type rule as above, for building blocks.
      return CaseTypeMap.BBsTypeMapper[type].Item2;
    }
  }
}

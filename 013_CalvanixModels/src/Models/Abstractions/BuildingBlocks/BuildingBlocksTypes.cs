namespace Calvanix.Models.Models.Abstractions.BuildingBlocks
{
    /// <summary>
    /// Declares no members, so an instance carries only its type.
    /// </summary>
    public class BuildingBlockBase { }
    public class ModuleBuildingBlockM { }
}

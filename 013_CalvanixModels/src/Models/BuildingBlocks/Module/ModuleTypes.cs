namespace Calvanix.Models.Models.BuildingBlocks.Module
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class CustomBuildingBlockM { }
    public class GroupBuildingBlockM { }
}

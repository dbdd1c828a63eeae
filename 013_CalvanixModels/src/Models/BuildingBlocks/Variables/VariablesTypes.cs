namespace Calvanix.Models.Models.BuildingBlocks.Variables
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class LoadVariableBuildingBlockM { }
    public class SaveVariableBuildingBlockM { }
}

namespace Calvanix.Models.Models.BuildingBlocks.Code
{
    /// <summary>
    /// Declares no members, so an instance carries only its type.
    /// </summary>
    public class CodeCSharpBuildingBlockModel { }
}

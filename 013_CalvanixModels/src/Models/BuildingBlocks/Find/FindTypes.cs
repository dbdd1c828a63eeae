namespace Calvanix.Models.Models.BuildingBlocks.Find
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class FindImageBuildingBlockM { }
    public class FindTextBuildingBlockM { }
    public class GetNumberBuildingBlockM { }
    public class GetTextBuildingBlockM { }
    public class SelectTextBuildingBlockM { }
}

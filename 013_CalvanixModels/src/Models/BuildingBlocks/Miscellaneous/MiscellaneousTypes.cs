namespace Calvanix.Models.Models.BuildingBlocks.Miscellaneous
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class DoneBuildingBlockM { }
    public class FailBuildingBlockM { }
    public class GroupExecutionInputBuildingBlockM { }
    public class GroupExecutionOutputBuildingBlockM { }
    public class GroupValueInputBuildingBlockM { }
    public class GroupValueOutputBuildingBlockM { }
    public class PassBuildingBlockM { }
    public class StartBuildingBlockM { }
}

namespace Calvanix.Models.Models.BuildingBlocks.Logic
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class BreakIterationBuildingBlockModel { }
    public class CalculateBuildingBlockM { }
    public class ChangeTextBuildingBlockM { }
    public class CloseWindowsBuildingBlockModel { }
    public class CompareBuildingBlockM { }
    public class GetClipboardBuildingBlockModel { }
    public class LoopBuildingBlockM { }
    public class OffsetAreaBuildingBlockM { }
    public class OffsetDateTimeBuildingBlockM { }
    public class OffsetPositionBuildingBlockM { }
    public class RegularExpressionBuildingBlockM { }
    public class SetClipboardBuildingBlockModel { }
    public class SwitchBuildingBlockM { }
    public class WaitBuildingBlockM { }
}

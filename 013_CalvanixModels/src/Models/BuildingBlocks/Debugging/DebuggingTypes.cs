namespace Calvanix.Models.Models.BuildingBlocks.Debugging
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class CommentBuildingBlockM { }
    public class LogMessageBuildingBlockM { }
    public class LogScreenshotBuildingBlockM { }
    public class StopwatchBuildingBlockM { }
}

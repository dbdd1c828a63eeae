namespace Calvanix.Models.Models.BuildingBlocks.Mouse
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class ClickBuildingBlockM { }
    public class ClickImageBuildingBlockM { }
    public class ClickTextBuildingBlockM { }
    public class DragBuildingBlockM { }
    public class HoverImageBuildingBlockM { }
    public class HoverPositionBuildingBlockM { }
    public class HoverTextBuildingBlockM { }
    public class ScrollMouseWheelBuildingBlockM { }
}

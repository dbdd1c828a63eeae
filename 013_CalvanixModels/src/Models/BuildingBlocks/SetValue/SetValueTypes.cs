namespace Calvanix.Models.Models.BuildingBlocks.SetValue
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class AreaBuildingBlockM { }
    public class DateTimeBuildingBlockM { }
    public class NumberBuildingBlockM { }
    public class PositionBuildingBlockM { }
    public class TextBuildingBlockM { }
}

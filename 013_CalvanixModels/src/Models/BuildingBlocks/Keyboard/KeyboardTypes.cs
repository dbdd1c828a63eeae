namespace Calvanix.Models.Models.BuildingBlocks.Keyboard
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class PressKeyBlockM { }
    public class ReleaseKeyBlockM { }
    public class TypeTextBuildingBlockM { }
}

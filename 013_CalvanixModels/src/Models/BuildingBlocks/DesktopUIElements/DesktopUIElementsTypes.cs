namespace Calvanix.Models.Models.BuildingBlocks.DesktopUIElements
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class ClickUIElementBuildingBlockModel { }
    public class CloseUIWindowBuildingBlockModel { }
    public class CollapseUIElementBuildingBlockModel { }
    public class DragUIElementBuildingBlockModel { }
    public class ExpandUIElementBuildingBlockModel { }
    public class FindDesktopElementBuildingBlockModel { }
    public class GetDetailsUIWindowBuildingBlockModel { }
    public class GetUIElementNumberBuildingBlockModel { }
    public class GetUIElementTextBuildingBlockModel { }
    public class GetUISelectionBuildingBlockModel { }
    public class InvokeUIElementBuildingBlockModel { }
    public class SelectUIElementBuildingBlockModel { }
    public class SetUIElementValueBuildingBlockModel { }
    public class StartApplicationBuildingBlockModel { }
    public class ToggleUIElementBuildingBlockModel { }
    public class UpdateUIWindowBuildingBlockModel { }
    public class UseDesktopUIWindowBuildingBlockModel { }
}

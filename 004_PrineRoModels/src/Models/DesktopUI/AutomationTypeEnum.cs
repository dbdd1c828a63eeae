namespace PrineRo.Models.Models.DesktopUI
{
    /// <summary>
    /// Value type of a UI Automation property, which picks the strategy expression for it.
    /// </summary>
    public enum AutomationTypeEnum
    {
        String,
        Bool,
        Int,
        UInt,
        Double,
        Point,
        Rect,
        ControlType,
        StyleId,
        AnnotationType,
        DockPosition,
        ExpandCollapseState,
        LiveSetting,
        OrientationType,
        ToggleState,
        WindowInteractionState,
        WindowVisualState
    }
}

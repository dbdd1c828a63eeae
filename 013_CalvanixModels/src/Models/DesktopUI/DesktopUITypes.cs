namespace Calvanix.Models.Models.DesktopUI
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class DesktopItemDynamicFieldsModel { }
    public class DesktopStrategy { }
    public class DesktopStrategyCondition { }
}

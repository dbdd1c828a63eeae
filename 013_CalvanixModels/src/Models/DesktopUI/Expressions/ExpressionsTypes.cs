namespace Calvanix.Models.Models.DesktopUI.Expressions
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class AnnotationTypeTypeDesktopStrategyExpression { }
    public class BooleanDesktopStrategyExpression { }
    public class ControlTypeDesktopStrategyExpression { }
    public class DockPositionDesktopStrategyExpression { }
    public class DoubleDesktopStrategyExpression { }
    public class ExpandCollapseStateDesktopStrategyExpression { }
    public class IntegerDesktopStrategyExpression { }
    public class LiveSettingTypeDesktopStrategyExpression { }
    public class OrientationTypeDesktopStrategyExpression { }
    public class PointDesktopStrategyExpression { }
    public class RectDesktopStrategyExpression { }
    public class StringDesktopStrategyExpression { }
    public class StyleIdDesktopStrategyExpression { }
    public class ToggleStateDesktopStrategyExpression { }
    public class UIntDesktopStrategyExpression { }
    public class WindowInteractionStateDesktopStrategyExpression { }
}

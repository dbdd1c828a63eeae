using System;
using System.Windows;

using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Models.Constants;

namespace PrineRo.Models.Models.DesktopUI.Expressions
{
    public static class DesktopStrategyExpressionFactory
    {
        /// <summary>
        /// Throws for unknown kinds or for a value that cannot be cast to the kind's type.
        /// </summary>
        public static IStrategyExpression Create(int propertyId, AutomationTypeEnum valueType, object value)
        {
            switch (valueType)
            {
                case AutomationTypeEnum.String:
                    // A null value passes through as a null string, but a non-string value throws
                    // InvalidCastException instead of being converted.
                    return new StringDesktopStrategyExpression(propertyId, (string)value);
                case AutomationTypeEnum.Point:
                    // Unboxing needs a boxed System.Windows.Point: null throws
                    // NullReferenceException and any other type throws InvalidCastException. The
                    // same holds for Rect below.
                    return new PointDesktopStrategyExpression(propertyId, (Point)value);
                case AutomationTypeEnum.Rect:
                    return new RectDesktopStrategyExpression(propertyId, (Rect)value);
                case AutomationTypeEnum.Int:
                    // Numbers are passed as text, so any boxed numeric type or a numeric string is
                    // accepted, and null stays null. The comparison is always Equal from this
                    // factory.
                    return new IntegerDesktopStrategyExpression(propertyId, value == null ? null : value.ToString(), DesktopNumberConditionEnum.Equal);
                case AutomationTypeEnum.Double:
                    return new DoubleDesktopStrategyExpression(propertyId, value == null ? null : value.ToString(), DesktopNumberConditionEnum.Equal);
                case AutomationTypeEnum.Bool:
                    return new BooleanDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                case AutomationTypeEnum.ControlType:
                    // Only this kind hands over the raw value, so the helper alone decides what
                    // input it accepts.
                    return new ControlTypeDesktopStrategyExpression(propertyId, ControlTypeEnumHelper.Convert(value));
                case AutomationTypeEnum.StyleId:
                    // The enum-like states below are passed as their ToString text, with null kept
                    // as null.
                    return new StyleIdDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                case AutomationTypeEnum.WindowVisualState:
                    return new WindowVisualStateDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                case AutomationTypeEnum.WindowInteractionState:
                    return new WindowInteractionStateDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                case AutomationTypeEnum.ToggleState:
                    return new ToggleStateDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                case AutomationTypeEnum.ExpandCollapseState:
                    return new ExpandCollapseStateDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                case AutomationTypeEnum.DockPosition:
                    return new DockPositionDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                case AutomationTypeEnum.AnnotationType:
                    return new AnnotationTypeTypeDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                case AutomationTypeEnum.LiveSetting:
                    return new LiveSettingTypeDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                case AutomationTypeEnum.OrientationType:
                    return new OrientationTypeDesktopStrategyExpression(propertyId, value == null ? null : value.ToString());
                default:
                    // Any kind without a case here, including values outside the enum, is rejected
                    // instead of producing a partial condition.
                    throw new NotSupportedException();
            }
        }
    }
}

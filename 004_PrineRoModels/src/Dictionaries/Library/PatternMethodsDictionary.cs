namespace PrineRo.Models.Dictionaries.Library
{
    using System.Collections.Generic;
    using PrineRo.Common.Constants;
    using PrineRo.Models.Models.LDataTypes;

    /// <summary>
    /// UI Automation actions for a desktop element. Each constant equals the
    /// DesktopElementPatternMethod member it maps to, in the form Pattern_Method. SetFocus, Click
    /// and Hover carry no pattern prefix.
    /// </summary>
    public class PatternMethodsDictionary
    {
        /// <summary>
        /// These are const, so their text is copied into every assembly that uses them. After
        /// changing one, rebuild those assemblies, or they keep the old text.
        /// </summary>
        public const string InvokePattern_Invoke = "InvokePattern_Invoke";

        public const string TogglePattern_Toggle = "TogglePattern_Toggle";

        public const string SelectionItemPattern_Select = "SelectionItemPattern_Select";

        public const string SelectionItemPattern_AddToSelection = "SelectionItemPattern_AddToSelection";

        public const string SelectionItemPattern_RemoveFromSelection = "SelectionItemPattern_RemoveFromSelection";

        public const string DockPattern_SetDockPosition = "DockPattern_SetDockPosition";

        public const string ExpandCollapsePattern_Expand = "ExpandCollapsePattern_Expand";

        public const string ExpandCollapsePattern_Collapse = "ExpandCollapsePattern_Collapse";

        public const string MultipleViewPattern_SetCurrentView = "MultipleViewPattern_SetCurrentView";

        public const string RangeValuePattern_SetValue = "RangeValuePattern_SetValue";

        public const string ScrollPattern_Scroll = "ScrollPattern_Scroll";

        public const string ScrollPattern_ScrollHorizontal = "ScrollPattern_ScrollHorizontal";

        public const string ScrollPattern_ScrollVertical = "ScrollPattern_ScrollVertical";

        public const string ScrollPattern_SetScrollPercent = "ScrollPattern_SetScrollPercent";

        public const string ScrollItemPattern_ScrollIntoView = "ScrollItemPattern_ScrollIntoView";

        public const string TransformPattern_Move = "TransformPattern_Move";

        public const string TransformPattern_Resize = "TransformPattern_Resize";

        public const string TransformPattern_Rotate = "TransformPattern_Rotate";

        public const string ValuePattern_SetValue = "ValuePattern_SetValue";

        public const string WindowPattern_SetWindowVisualState = "WindowPattern_SetWindowVisualState";

        public const string WindowPattern_Close = "WindowPattern_Close";

        public const string LegacyIAccessiblePattern_Select = "LegacyIAccessiblePattern_Select";

        public const string LegacyIAccessiblePattern_SetValue = "LegacyIAccessiblePattern_SetValue";

        public const string LegacyIAccessiblePattern_DoDefaultAction = "LegacyIAccessiblePattern_DoDefaultAction";

        public const string VirtualizedItemPattern_Realize = "VirtualizedItemPattern_Realize";

        public const string SynchronizedInputPattern_Cancel = "SynchronizedInputPattern_Cancel";

        public const string SynchronizedInputPattern_StartListening = "SynchronizedInputPattern_StartListening";

        public const string SetFocus = "SetFocus";

        public const string Click = "Click";

        public const string Hover = "Hover";

        /// <summary>
        /// Full list of actions. Keys must be unique. A duplicate makes the initializer throw
        /// ArgumentException while the class initializes, and any later use of a static field of
        /// this class then fails with TypeInitializationException.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { InvokePattern_Invoke, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.InvokePattern_Invoke)},
                { TogglePattern_Toggle, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.TogglePattern_Toggle)},
                { SelectionItemPattern_Select, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.SelectionItemPattern_Select)},
                { SelectionItemPattern_AddToSelection, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.SelectionItemPattern_AddToSelection)},
                { SelectionItemPattern_RemoveFromSelection, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.SelectionItemPattern_RemoveFromSelection)},
                { DockPattern_SetDockPosition, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.DockPattern_SetDockPosition)},
                { ExpandCollapsePattern_Expand, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.ExpandCollapsePattern_Expand)},
                { ExpandCollapsePattern_Collapse, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.ExpandCollapsePattern_Collapse)},
                { MultipleViewPattern_SetCurrentView, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.MultipleViewPattern_SetCurrentView)},
                { RangeValuePattern_SetValue, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.RangeValuePattern_SetValue)},
                { ScrollPattern_Scroll, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.ScrollPattern_Scroll)},
                { ScrollPattern_ScrollHorizontal, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.ScrollPattern_ScrollHorizontal)},
                { ScrollPattern_ScrollVertical, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.ScrollPattern_ScrollVertical)},
                { ScrollPattern_SetScrollPercent, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.ScrollPattern_SetScrollPercent)},
                { ScrollItemPattern_ScrollIntoView, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.ScrollItemPattern_ScrollIntoView)},
                { TransformPattern_Move, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.TransformPattern_Move)},
                { TransformPattern_Resize, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.TransformPattern_Resize)},
                { TransformPattern_Rotate, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.TransformPattern_Rotate)},
                { ValuePattern_SetValue, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.ValuePattern_SetValue)},
                { WindowPattern_SetWindowVisualState, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.WindowPattern_SetWindowVisualState)},
                { WindowPattern_Close, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.WindowPattern_Close)},
                { LegacyIAccessiblePattern_Select, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.LegacyIAccessiblePattern_Select)},
                { LegacyIAccessiblePattern_SetValue, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.LegacyIAccessiblePattern_SetValue)},
                { LegacyIAccessiblePattern_DoDefaultAction, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.LegacyIAccessiblePattern_DoDefaultAction)},
                { VirtualizedItemPattern_Realize, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.VirtualizedItemPattern_Realize)},
                { SynchronizedInputPattern_Cancel, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.SynchronizedInputPattern_Cancel)},
                { SynchronizedInputPattern_StartListening, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.SynchronizedInputPattern_StartListening)},
                { SetFocus, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.SetFocus)},
                { Click, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.Click)},
                { Hover, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.Hover)}
            });

        /// <summary>
        /// Subset for actions that set a value. Keys and enum values match the full list, so a name
        /// picked here resolves to the same member there.
        /// </summary>
        public static readonly LDictionary SetValueDictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { ValuePattern_SetValue, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.ValuePattern_SetValue)},
                { RangeValuePattern_SetValue, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.RangeValuePattern_SetValue)},
            });

        /// <summary>
        /// Subset for actions that trigger an element, pairing the plain Click with
        /// InvokePattern_Invoke.
        /// </summary>
        public static readonly LDictionary ClickAndInvokeDictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { Click, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.Click)},
                { InvokePattern_Invoke, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.InvokePattern_Invoke)},
            });

        /// <summary>
        /// Subset for selection actions: select alone, add to the current selection, or remove from
        /// it.
        /// </summary>
        public static readonly LDictionary SelectDictionary = new LDictionary(
            new Dictionary<string, LSignal>
            {
                { SelectionItemPattern_Select, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.SelectionItemPattern_Select)},
                { SelectionItemPattern_AddToSelection, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.SelectionItemPattern_AddToSelection)},
                { SelectionItemPattern_RemoveFromSelection, new LEnum<DesktopElementPatternMethod>(DesktopElementPatternMethod.SelectionItemPattern_RemoveFromSelection)},
            });
    }
}

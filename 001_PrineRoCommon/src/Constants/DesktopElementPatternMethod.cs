using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using PrineRo.Common.Components;
using PrineRo.Common.Constants.UIAutomation;

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Each action carries its UIA pattern id (Id), the label users see (Description), the menu
    /// group it belongs to (GroupDescription) and, where needed, its input arguments (Arguments).
    /// </summary>
    public enum DesktopElementPatternMethod
    {
        #region Others
                
        /// <summary>
        /// The four members in this region have no explicit value, so they take 0 to 3 by position.
        /// Moving them after an explicitly numbered member would renumber them.
        /// </summary>
        [Description( "Click" )]
        [GroupDescription( "Other" )]
        Click,

        [Description( "Hover" )]
        [GroupDescription( "Other" )]
        Hover,

        [Description( "Set Focus" )]
        [GroupDescription( "Other" )]
        SetFocus,

        /// <summary>
        /// Has no Id attribute, so code that needs a pattern id must handle its absence for this
        /// member and for the other members in this region.
        /// </summary>
        [Description( "Item Container" )]
        [GroupDescription( "Find Item By Property" )]
        ItemContainerPattern,
                
        #endregion

        #region InvokePattern

        /// <summary>
        /// Explicit values are grouped roughly by pattern, in tens: 310 for Invoke, 360s for
        /// SelectionItem, 420s for Transform. They must stay unique, since duplicate values would
        /// make the members indistinguishable.
        /// </summary>
        [Id( UIAConstants.UIA_InvokePatternId )]
        [Description( "Invoke" )]
        [GroupDescription( "Invoke" )]
        InvokePattern_Invoke = 310,

        #endregion

        #region TogglePattern

        [Id( UIAConstants.UIA_TogglePatternId )]
        [Description( "Toggle" )]
        [GroupDescription( "Toggle" )]
        TogglePattern_Toggle = 410,
        
        #endregion

        #region SelectionItemPattern

        [Id( UIAConstants.UIA_SelectionItemPatternId )]
        [Description( "Select" )]
        [GroupDescription( "Selection Item" )]
        SelectionItemPattern_Select = 360,

        [Id( UIAConstants.UIA_SelectionItemPatternId )]
        [Description( "Add To Selection" )]
        [GroupDescription( "Selection Item" )]
        SelectionItemPattern_AddToSelection = 361,

        [Id( UIAConstants.UIA_SelectionItemPatternId )]
        [Description( "Remove From Selection" )]
        [GroupDescription( "Selection Item" )]
        SelectionItemPattern_RemoveFromSelection = 362,

        #endregion

        #region DockPattern

        /// <summary>
        /// The Arguments attribute lists (kind, label) pairs in call order; Scroll below passes two
        /// pairs, horizontal then vertical.
        /// </summary>
        [Id( UIAConstants.UIA_DockPatternId )]
        [Description( "Set Dock" )]
        [Arguments( AutomationPatternMethodArgument.DockPosition, "Dock position" )]
        [GroupDescription( "Dock" )]
        DockPattern_SetDockPosition = 271,

        #endregion

        #region ExpandCollapsePattern

        [Id( UIAConstants.UIA_ExpandCollapsePatternId )]
        [Description( "Expand" )]
        [GroupDescription( "Expand/Collapse" )]
        ExpandCollapsePattern_Expand = 281,
        
        [Id( UIAConstants.UIA_ExpandCollapsePatternId )]
        [Description( "Collapse" )]
        [GroupDescription( "Expand/Collapse" )]
        ExpandCollapsePattern_Collapse = 282,
        
        #endregion

        #region MultipleViewPattern

        [Id( UIAConstants.UIA_MultipleViewPatternId )]
        [Description( "Set Current View" )]
        [GroupDescription( "Multiple View" )]
        [Arguments( AutomationPatternMethodArgument.Integer, "SetCurrentView" )]
        MultipleViewPattern_SetCurrentView = 320,

        #endregion

        #region RangeValuePattern

        [Id( UIAConstants.UIA_RangeValuePatternId )]
        [Description( "Set Range Value" )]
        [GroupDescription( "Range Value" )]
        [Arguments( AutomationPatternMethodArgument.Double, "Value" )]
        RangeValuePattern_SetValue = 321,
        
        #endregion

        #region ScrollPattern

        /// <summary>
        /// Takes two ScrollAmount arguments, so the order of the pairs decides which amount applies
        /// to which axis.
        /// </summary>
        [Id( UIAConstants.UIA_ScrollPatternId )]
        [Description( "Scroll" )]
        [GroupDescription( "Scroll" )]
        [Arguments(
        AutomationPatternMethodArgument.ScrollAmount, "Horizontal amount",
        AutomationPatternMethodArgument.ScrollAmount, "Vertical amount"
        )]
        ScrollPattern_Scroll = 340,

        [Id( UIAConstants.UIA_ScrollPatternId )]
        [Description( "Scroll Horizontal" )]
        [GroupDescription( "Scroll" )]
        [Arguments( AutomationPatternMethodArgument.ScrollAmount, "Amount" )]
        ScrollPattern_ScrollHorizontal = 341,

        [Id( UIAConstants.UIA_ScrollPatternId )]
        [Description( "Scroll Vertical" )]
        [GroupDescription( "Scroll" )]
        [Arguments( AutomationPatternMethodArgument.ScrollAmount, "Amount" )]
        ScrollPattern_ScrollVertical = 342,

        /// <summary>
        /// Percent arguments are Doubles, unlike the ScrollAmount arguments of the other scroll
        /// actions.
        /// </summary>
        [Id( UIAConstants.UIA_ScrollPatternId )]
        [Description( "Set Scroll Percent" )]
        [GroupDescription( "Scroll" )]
        [Arguments( AutomationPatternMethodArgument.Double, "Horizontal percent", AutomationPatternMethodArgument.Double, "Vertical percent" )]
        ScrollPattern_SetScrollPercent = 343,

        #endregion

        #region ScrollItemPattern

        [Id( UIAConstants.UIA_ScrollItemPatternId )]
        [Description( "Scroll Into View" )]
        [GroupDescription( "Scroll Item" )]
        ScrollItemPattern_ScrollIntoView = 350,

        #endregion

        #region TransformPattern

        [Id( UIAConstants.UIA_TransformPatternId )]
        [Description( "Move" )]
        [GroupDescription( "Transform" )]
        [Arguments( AutomationPatternMethodArgument.Double, "X", AutomationPatternMethodArgument.Double, "Y" )]
        TransformPattern_Move = 420,
                
        [Id( UIAConstants.UIA_TransformPatternId )]
        [Description( "Resize" )]
        [GroupDescription( "Transform" )]
        [Arguments( AutomationPatternMethodArgument.Double, "Width", AutomationPatternMethodArgument.Double, "Height" )]
        TransformPattern_Resize = 421,

        [Id( UIAConstants.UIA_TransformPatternId )]
        [Description( "Rotate" )]
        [GroupDescription( "Transform" )]
        [Arguments( AutomationPatternMethodArgument.Double, "Degrees")]
        TransformPattern_Rotate = 422,
        
        #endregion

        #region WindowPattern

        [Id( UIAConstants.UIA_WindowPatternId )]
        [Description( "Set Window Visual State" )]
        [GroupDescription( "Window" )]
        [Arguments( AutomationPatternMethodArgument.WindowVisualState, "State" )]
        WindowPattern_SetWindowVisualState = 440,

        [Id( UIAConstants.UIA_WindowPatternId )]
        [Description( "Close Window" )]
        [GroupDescription( "Window" )]
        WindowPattern_Close = 441,
        
        #endregion        

        #region LegacyIAccessiblePattern

        /// <summary>
        /// The 900s block is for LegacyIAccessible. Flags is passed as a raw Integer, not as a
        /// typed enum argument.
        /// </summary>
        [Id( UIAConstants.UIA_LegacyIAccessiblePatternId )]
        [Description( "Select" )]
        [GroupDescription( "Legacy Accessible" )]
        [Arguments( AutomationPatternMethodArgument.Integer, "Flags" )]
        LegacyIAccessiblePattern_Select = 900,

        [Id( UIAConstants.UIA_LegacyIAccessiblePatternId )]
        [Description( "Set Legacy Value" )]
        [GroupDescription( "Legacy Accessible" )]
        [Arguments( AutomationPatternMethodArgument.String, "Value" )]
        LegacyIAccessiblePattern_SetValue = 901,

        [Id( UIAConstants.UIA_LegacyIAccessiblePatternId )]
        [Description( "Do Default Action" )]
        [GroupDescription( "Legacy Accessible" )]
        LegacyIAccessiblePattern_DoDefaultAction = 902,

        [Id( UIAConstants.UIA_LegacyIAccessiblePatternId )]
        [Description( "Name" )]
        [GroupDescription( "Legacy Accessible" )]
        LegacyIAccessiblePattern_Name = 903,

        #endregion

        #region VirtualizedItemPattern

        /// <summary>
        /// Values above 1000 continue the numbering scheme for the later patterns.
        /// </summary>
        [Id( UIAConstants.UIA_VirtualizedItemPatternId )]
        [Description( "Realize" )]
        [GroupDescription( "Virtualized Item" )]
        VirtualizedItemPattern_Realize = 1090,

        #endregion

        #region SynchronizedInputPattern

        [Id( UIAConstants.UIA_SynchronizedInputPatternId )]
        [Description( "Cancel" )]
        [GroupDescription( "Synchronized Input" )]
        SynchronizedInputPattern_Cancel = 1100,

        [Id( UIAConstants.UIA_SynchronizedInputPatternId )]
        [Description( "Start Listening" )]
        [GroupDescription( "Synchronized Input" )]
        [Arguments( AutomationPatternMethodArgument.SynchronizedInputType, "Type" )]
        SynchronizedInputPattern_StartListening = 1101,

        #endregion
        
        
        #region ValuePattern
        
        /// <summary>
        /// Read actions (Get*) take no Arguments attribute, since they return a value rather than
        /// take one.
        /// </summary>
        [Id( UIAConstants.UIA_ValuePatternId )]
        [Description( "Get Value" )]
        [GroupDescription( "Value" )]
        ValuePattern_GetValue = 430,

        [Id( UIAConstants.UIA_ValuePatternId )]
        [Description( "Set Value" )]
        [GroupDescription( "Value" )]
        [Arguments( AutomationPatternMethodArgument.String, "Value" )]
        ValuePattern_SetValue = 431,

        #endregion
        
        #region TextPattern

        [Id( UIAConstants.UIA_TextPatternId )]
        [Description( "Get Text" )]
        [GroupDescription( "Text" )]
        TextPattern_GetText = 400,

        #endregion

        #region SelectionPattern

        [Id( UIAConstants.UIA_SelectionPatternId )]
        [Description( "Get Selection" )]
        [GroupDescription( "Selection" )]
        SelectionPattern_GetSelection = 370,

        #endregion

        #region RangeValuePattern
        
        /// <summary>
        /// Declared in a second RangeValuePattern region, apart from SetValue; its value 330 must
        /// not collide with the 321 used above.
        /// </summary>
        [Id( UIAConstants.UIA_RangeValuePatternId )]
        [Description( "Get Range" )]
        [GroupDescription( "Range Value" )]
        RangeValuePattern_GetRange = 330,
        
        #endregion

        [Id( UIAConstants.UIA_ValuePatternId )]
        [Description( "Set Value" )]
        [GroupDescription( "Value" )]
        [Arguments( AutomationPatternMethodArgument.String, "Value" )]
        SetValue = ValuePattern_SetValue,

        [Id( UIAConstants.UIA_RangeValuePatternId )]
        [Description( "Set Range Value" )]
        [GroupDescription( "Range Value" )]
        [Arguments( AutomationPatternMethodArgument.Double, "Value" )]
        Range = RangeValuePattern_SetValue,

        [Id( UIAConstants.UIA_ExpandCollapsePatternId )]
        [Description( "Expand" )]
        [GroupDescription( "Expand/Collapse" )]
        Expand = ExpandCollapsePattern_Expand,

        [Id( UIAConstants.UIA_ExpandCollapsePatternId )]
        [Description( "Collapse" )]
        [GroupDescription( "Expand/Collapse" )]
        Collapse = ExpandCollapsePattern_Collapse,

        [Id( UIAConstants.UIA_TogglePatternId )]
        [Description( "Toggle" )]
        [GroupDescription( "Toggle" )]
        Toggle = TogglePattern_Toggle

    }
}

using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using PrineRo.Common.Components;
using PrineRo.Common.Constants.UIAutomation;

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Members have implicit values 0..n in declaration order, and each one maps to a UIA control
    /// type id through its Id attribute. Reordering or inserting members shifts every later stored
    /// value, so append new types at the end.
    /// </summary>
    public enum ControlTypeEnum
    {
        /// <summary>
        /// Custom stays first, so it is value 0 and is what an uninitialised field of this type
        /// defaults to.
        /// </summary>
        [Id(UIAConstants.UIA_CustomControlTypeId)]
        [Description("Custom")]
        Custom,

        /// <summary>
        /// The Description text is the display name; keep it identical to the member name so a
        /// lookup by name or by description gives the same member.
        /// </summary>
        [Id(UIAConstants.UIA_ButtonControlTypeId)]
        [Description("Button")]
        Button,

        [Id(UIAConstants.UIA_CalendarControlTypeId)]
        [Description("Calendar")]
        Calendar,

        [Id(UIAConstants.UIA_CheckBoxControlTypeId)]
        [Description("CheckBox")]
        CheckBox,

        [Id(UIAConstants.UIA_ComboBoxControlTypeId)]
        [Description("ComboBox")]
        ComboBox,

        [Id(UIAConstants.UIA_DataGridControlTypeId)]
        [Description("DataGrid")]
        DataGrid,
        
        [Id(UIAConstants.UIA_DataItemControlTypeId)]
        [Description("DataItem")]
        DataItem,

        [Id(UIAConstants.UIA_DocumentControlTypeId)]
        [Description("Document")]
        Document,

        [Id(UIAConstants.UIA_EditControlTypeId)]
        [Description("Edit")]
        Edit,
        
        [Id(UIAConstants.UIA_GroupControlTypeId)]
        [Description("Group")]
        Group,

        [Id(UIAConstants.UIA_HeaderControlTypeId)]
        [Description("Header")]
        Header,

        [Id(UIAConstants.UIA_HeaderItemControlTypeId)]
        [Description("HeaderItem")]
        HeaderItem,

        [Id(UIAConstants.UIA_HyperlinkControlTypeId)]
        [Description("Hyperlink")]
        Hyperlink,

        [Id(UIAConstants.UIA_ImageControlTypeId)]
        [Description("Image")]
        Image,

        [Id(UIAConstants.UIA_ListControlTypeId)]
        [Description("List")]
        List,

        [Id(UIAConstants.UIA_ListItemControlTypeId)]
        [Description("ListItem")]
        ListItem,

        [Id(UIAConstants.UIA_MenuControlTypeId)]
        [Description("Menu")]
        Menu,

        [Id(UIAConstants.UIA_MenuBarControlTypeId)]
        [Description("MenuBar")]
        MenuBar,

        [Id(UIAConstants.UIA_MenuItemControlTypeId)]
        [Description("MenuItem")]
        MenuItem,

        [Id(UIAConstants.UIA_PaneControlTypeId)]
        [Description("Pane")]
        Pane,

        [Id(UIAConstants.UIA_ProgressBarControlTypeId)]
        [Description("ProgressBar")]
        ProgressBar,

        [Id(UIAConstants.UIA_RadioButtonControlTypeId)]
        [Description("RadioButton")]
        RadioButton,

        [Id(UIAConstants.UIA_ScrollBarControlTypeId)]
        [Description("ScrollBar")]
        ScrollBar,
        
        [Id(UIAConstants.UIA_SeparatorControlTypeId)]
        [Description("Separator")]
        Separator,

        [Id(UIAConstants.UIA_SliderControlTypeId)]
        [Description("Slider")]
        Slider,

        [Id(UIAConstants.UIA_SpinnerControlTypeId)]
        [Description("Spinner")]
        Spinner,

        [Id(UIAConstants.UIA_SplitButtonControlTypeId)]
        [Description("SplitButton")]
        SplitButton,

        [Id(UIAConstants.UIA_StatusBarControlTypeId)]
        [Description("StatusBar")]
        StatusBar,
        
        [Id(UIAConstants.UIA_TabControlTypeId)]
        [Description("Tab")]
        Tab,

        [Id(UIAConstants.UIA_TabItemControlTypeId)]
        [Description("TabItem")]
        TabItem,

        [Id(UIAConstants.UIA_TableControlTypeId)]
        [Description("Table")]
        Table,

        [Id(UIAConstants.UIA_TextControlTypeId)]
        [Description("Text")]
        Text,

        [Id(UIAConstants.UIA_ThumbControlTypeId)]
        [Description("Thumb")]
        Thumb,

        [Id(UIAConstants.UIA_TitleBarControlTypeId)]
        [Description("TitleBar")]
        TitleBar,

        [Id(UIAConstants.UIA_ToolBarControlTypeId)]
        [Description("ToolBar")]
        ToolBar,

        [Id(UIAConstants.UIA_ToolTipControlTypeId)]
        [Description("ToolTip")]
        ToolTip,

        [Id(UIAConstants.UIA_TreeControlTypeId)]
        [Description("Tree")]
        Tree,

        [Id(UIAConstants.UIA_TreeItemControlTypeId)]
        [Description("TreeItem")]
        TreeItem,

        /// <summary>
        /// Window is last; any new control type goes below it to keep the earlier values unchanged.
        /// </summary>
        [Id(UIAConstants.UIA_WindowControlTypeId)]
        [Description("Window")]
        Window,
    }
}

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Numeric UIA ids and the class, framework and process name strings used to recognise specific
    /// hosts and frameworks.
    /// </summary>
    public static class AutomationPropertyConstants
    {
        /// <summary>
        /// http://msdn.microsoft.com/en-us/library/windows/desktop/ee671234%28v=vs.85%29.aspx
        /// </summary>
        public const int COMMON_PATTERN_ID       = 0;
        public const int PROCESS_NAME_PROPERTY_ID = 0;
        /// <summary>
        /// 30002 is the UI Automation ProcessId property id.
        /// </summary>
        public const int PROCESS_ID_PROPERTY_ID  = 30002;
        
        /// <summary>
        /// These strings are matched against UIA names, so they must keep their exact spelling and
        /// case as reported.
        /// </summary>
        public const string ShellExperienceHost = "ShellExperienceHost";
        public const string ApplicationFrameWindow = "ApplicationFrameWindow";
        public const string ApplicationFrameHost = "ApplicationFrameHost";

        public const string WPFFramework = "WPF";

        /// <summary>
        /// Framework names come in different forms: WPF, SAP and XAML are matched as framework
        /// identifiers, while the SAP entries further down are class or window names.
        /// </summary>
        public const string SAPFramework = "SAP";
        public const string SAPDockingContainerClass = "Docking Container Class";

        public const string XAMLFramework = "XAML";

        public const string Explorer = "Explorer";

        public const string SapGuiTooltip = "SAP GUI Tooltip";
        public const string GuiModalWindow = "GuiModalWindow";
        public const string GuiMainWindow = "GuiMainWindow";
        public const string SAP_FRONTEND_SESSION = "SAP_FRONTEND_SESSION";
        public const string GUI_HTML_VIEWER = "GuiHTMLViewer";
    }
}

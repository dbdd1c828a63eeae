using System.ComponentModel;

namespace PrineRo.Common.Global.Diagnostic
{
    /// <summary>
    /// Members have implicit values, so new points belong at the end if the numbers are stored or
    /// sent anywhere.
    /// </summary>
    public enum TrackingPoint
    {
        /// <summary>
        /// The Description text is the name that gets reported, so changing it changes how the
        /// point appears in tracked data.
        /// </summary>
        [Description("Open Studio")]            
        OpenStudio,
        [Description("Close Studio")]
        CloseStudio,

        [Description("Login")]
        Login,

        [Description("Dashboards")]
        Dashboards,
        [Description("New Dashboard")]
        NewDashboard,
        [Description("Rename Dashboard")]
        RenameDashboard,
        [Description("Delete Dashboard")]
        DeleteDashboard,
        [Description("Open Dashboard")]
        OpenDashboard,

        [Description("Projects")]
        Projects,
        [Description("New Project")]
        NewProject,
        [Description("Edit Project")]
        EditProject,
        [Description("Delete Project")]
        DeleteProject,
        [Description("New Case")]
        NewCase,
        [Description("Delete Case")]
        DeleteCase,
        [Description("Rename Case")]
        RenameCase,
        [Description("Edit Case")]
        EditCase,
        /// <summary>
        /// The description holds a {0} placeholder, so it needs formatting with the building block
        /// name before it is sent.
        /// </summary>
        [Description("Add Building Block: {0}")]
        AddBuildingBlock,
        [Description("Preview Run")]
        PreviewRun,

        [Description("Environments")]
        Environments,
        [Description("New Environment")]
        NewEnvironment,
        [Description("Edit Environment")]
        EditEnvironment,
        [Description("Delete Environment")]
        DeleteEnvironment,

        [Description("Scheduling")]
        Scheduling,
        [Description("New Schedule")]
        NewSchedule,
        [Description("Edit Schedule")]
        EditSchedule,
        [Description("Delete Schedule")]
        DeleteSchedule,

        [Description("Reporting")]
        Reporting,
        [Description("New Report")]
        NewReport,
        [Description("Edit Report")]
        EditReport,
        [Description("Delete Report")]
        DeleteReport,
        [Description("Open Result")]
        OpenResult,
        [Description("Delete Result")]
        DeleteResult,

        [Description("Settings")]
        Settings,
        [Description("Edit Email Settings")]
        EditEmailSettings,
        [Description("Edit Retention Policies")]
        EditRetentionPolicies,
        [Description("Edit Other Settings")]
        EditOtherSettings,
        [Description("Edit Capture Settings")]
        EditCaptureSettings,
        [Description("Edit Controller URI")]
        EditControllerURI,
        [Description("Logout")]
        Logout,

        /// <summary>
        /// The member name and the Description wording differ, so searches by either text may miss
        /// this entry.
        /// </summary>
        [Description("Connect Using Proxy")]
        ConnectThroughProxy,

        [Description("Image not found")]
        ImageNotFound,
        [Description("Image found")]
        ImageFound,
        [Description("Image to find is not defined")]
        ImageNotDefined,

        [Description("Text not found")]
        TextNotFound,
        [Description("Text found")]
        TextFound,

        [Description("Number not found")]
        NumberNotFound,
        [Description("Number found")]
        NumberFound,
    }
}

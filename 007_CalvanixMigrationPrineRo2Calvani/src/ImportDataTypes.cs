using System;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.DataFiles;
using DesktopElementM = PrineRo.Models.Models.DesktopUI.Elements.DesktopElementM;
using PrineRo.Models.Models.Web.Elements;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.RunSchedules;
using PrineRo.Models.Models.Report;
using PrineRo.Models.Helpers;
using PrineRo.Models.Models.Dashboard;
using PrineRo.Models.Models.AutomationRuns;
using PrineRo.Models.Models.Environments;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    /// <summary>
    /// It is used for Import
    /// </summary>
    internal static class ImportDataTypes
    {
        /// <summary>
        /// FlowType is CaseM and SubFlowType is CustomBuildingBlockM. Callers compare against these
        /// properties by Type equality, and FlowFolders uses them as keys.
        /// </summary>
        private static readonly Type folderType = typeof(FolderM);
        private static readonly Type projectType = typeof(ProjectM);
        private static readonly Type flowType = typeof(CaseM);
        private static readonly Type subFlowType = typeof(CustomBuildingBlockM);
        /// <summary>
        /// The alias pins DesktopElementM to the DesktopUI elements namespace.
        /// </summary>
        private static readonly Type desktopElementType = typeof(DesktopElementM);
        private static readonly Type webElementType = typeof(WebElementM);
        private static readonly Type interactiveImageType = typeof(InteractiveImageM);
        private static readonly Type dataFileType = typeof(DataFileM);
        private static readonly Type environmentType = typeof(EnvironmentM);
        private static readonly Type schedulerType = typeof(RunScheduleM);
        private static readonly Type reportType = typeof(ReportM);
        private static readonly Type dashboardType = typeof(DashboardM);
        private static readonly Type automationRunItemType = typeof(AutomationRunItemM);
        /// <summary>
        /// Variables are imported through VariableProxy rather than a model type from the models
        /// namespace.
        /// </summary>
        private static readonly Type variableType = typeof(VariableProxy);

        public static Type DesktopElementType => desktopElementType;

        public static Type WebElementType => webElementType;

        public static Type InteractiveImageType => interactiveImageType;

        public static Type DataFileType => dataFileType;

        public static Type FolderType => folderType;

        public static Type ProjectType => projectType;

        public static Type FlowType => flowType;

        public static Type SubFlowType => subFlowType;

        public static Type EnvironmentType => environmentType;

        public static Type SchedulerType => schedulerType;

        public static Type ReportType => reportType;

        public static Type DashboardType => dashboardType;

        public static Type AutomationRunItemType => automationRunItemType;

        public static Type VariableType => variableType;
    }
}

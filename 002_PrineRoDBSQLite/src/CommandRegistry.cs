using PrineRo.Base.DB;
using PrineRo.DB.SQLite.Dapper;
using PrineRo.DB.SQLite.Managers;
using PrineRo.Entities;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Entities.AutomationRuns.Keyframes;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Images;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Licensing;
using PrineRo.Entities.LValues;
using PrineRo.Entities.Reports;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.RunTime;
using PrineRo.Entities.Schedules;
using PrineRo.Entities.Settings;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;
using PrineRo.Entities.Users;
using PrineRo.Entities.Users.ActiveDirectory.Roles;
using PrineRo.Entities.Variables;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Audit;
using System;
using System.Collections.Generic;

namespace PrineRo.DB.SQLite
{
    /// <summary>
    /// Holds the query text for each table name and command type. Initialize fills it once for
    /// every stored record type; the data-access code then looks commands up by name.
    /// </summary>
    public sealed class CommandRegistry : IDBCommandRegistry
    {
        /// <summary>
        /// One adapter is shared by every insert, update and delete query that EntityMapManager
        /// builds.
        /// </summary>
        private static DapperAdapter adapter = new DapperAdapter();
        private static readonly Lazy<CommandRegistry> lazy
            = new Lazy<CommandRegistry>(() => new CommandRegistry());

        /// <summary>
        /// Static, so every access through Instance sees the same table of commands.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<CommandType, string>> registry
            = new Dictionary<string, Dictionary<CommandType, string>>();

        public static CommandRegistry Instance
        {
            get { return lazy.Value; }
        }

        private CommandRegistry() { }

        /// <summary>
        /// Registers the query text for one table and command type. The table name is the entity's
        /// type name, as set in InitializeEntityCommands.
        /// </summary>
        public void RegisterCommand(
          string tabelName,
          CommandType commandType,
          string command)
        {
            // The inner dictionary is created on first use of a table name, so callers need not
            // declare tables up front.
            if (!registry.ContainsKey(tabelName))
                registry.Add(
                    tabelName,
                    new Dictionary<CommandType, string>());
            // Only the first command registered for a table and command type is kept; later calls
            // with the same pair are ignored, so a command cannot be replaced once registered.
            if (!registry[tabelName].ContainsKey(commandType))
                registry[tabelName].Add(commandType, command);
        }

        /// <summary>
        /// Throws when either the table or the command type is missing. The message names both and
        /// this class, and it replaces the original lookup exception.
        /// </summary>
        public string GetCommand(string tabelName, CommandType commandType)
        {
            // Either of the two indexers can fail: the table name first, then the command type.
            try
            {
                return registry[tabelName][commandType];
            }
            catch (Exception)
            {
                throw new Exception(string.Format(
                    "Command '{0}' for table '{1}' does not registrated in '{2}'",
                    commandType, tabelName, this.GetType().FullName));
            }
        }

        /// <summary>
        /// Returns false instead of throwing when no command is registered. The out value is then
        /// empty.
        /// </summary>
        public bool TryGetCommand(string tabelName, CommandType commandType, out string command)
        {
            command = string.Empty;
            try
            {
                command = GetCommand(tabelName, commandType);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Registers the full set of commands for each stored type. Because the first registration
        /// wins, registering a type a second time leaves its commands unchanged.
        /// </summary>
        public void Initialize()
        {
            InitializeEntityCommands<ReportInfo>();
            InitializeEntityCommands<ReportHierarchy>();
            InitializeEntityCommands<ReportHierarchyItemMetadata>();
            InitializeEntityCommands<ReportFullInfo>();
            InitializeEntityCommands<ReportCommonFilter>();
            InitializeEntityCommands<ReportAssetFilter>();
            InitializeEntityCommands<ReportEnvironmentFilter>();
            InitializeEntityCommands<ReportFlowFilter>();
            InitializeEntityCommands<ReportProjectsFilter>();
            InitializeEntityCommands<ReportSchedulesFilter>();
            InitializeEntityCommands<EnvironmentHierarchySortOrder>();
            InitializeEntityCommands<EnvironmentInfo>();
            InitializeEntityCommands<EnvironmentHierarchy>();
            InitializeEntityCommands<EnvironmentHierarchyItemMetadata>();
            InitializeEntityCommands<EnvironmentGrid>();
            InitializeEntityCommands<EnvironmentAgent>();
            InitializeEntityCommands<EnvironmentSauceLab>();
            InitializeEntityCommands<EnvironmentGridlastic>();
            InitializeEntityCommands<EnvironmentBrowserStack>();
            InitializeEntityCommands<DBUpdate>();
            InitializeEntityCommands<FlowInfo>();
            InitializeEntityCommands<CaseHierarchy>();
            InitializeEntityCommands<CustomBlockHierarchy>();
            InitializeEntityCommands<SubFlowInfo>();
            InitializeEntityCommands<InteractiveImageInfo>();
            InitializeEntityCommands<OriginalImageSource>();
            InitializeEntityCommands<PreviewImageSource>();
            // Init Desktop Fields
            InitializeEntityCommands<DesktopElementInfo>();
            InitializeEntityCommands<DesktopElementHierarchy>();
            InitializeEntityCommands<DesktopElementPatternMethodEntity>();
            InitializeEntityCommands<DesktopDynamicFieldEntity>();
            InitializeEntityCommands<DesktopStrategyHolder>();
            // Init web fields
            InitializeEntityCommands<WebElementInfo>();
            InitializeEntityCommands<WebElementHierarchy>();
            InitializeEntityCommands<WebDynamicFieldEntity>();
            InitializeEntityCommands<WebStrategyHolder>();
            //  init datafiles
            InitializeEntityCommands<DataFileInfo>();
            InitializeEntityCommands<ImageCollectionInfo>();
            InitializeEntityCommands<ImageCollectionNestingItem>();
            InitializeEntityCommands<DataFileSource>();

            InitializeEntityCommands<FlowTreeItemUsageInfo>();
            InitializeEntityCommands<Flowchart>();
            InitializeEntityCommands<BuildingBlockInfo>();
            InitializeEntityCommands<FlowPropertyInfo>();
            InitializeEntityCommands<ConnectedPropertyInfo>();
            InitializeEntityCommands<LBooleanEntity>();
            InitializeEntityCommands<LNumberEntity>();
            InitializeEntityCommands<LDateEntity>();
            InitializeEntityCommands<LDateTimeEntity>();
            InitializeEntityCommands<LTimeEntity>();
            InitializeEntityCommands<LTextEntity>();
            InitializeEntityCommands<LPositionEntity>();
            InitializeEntityCommands<LAreaEntity>();
            InitializeEntityCommands<LFileEntity>();
            InitializeEntityCommands<LImageCollectionEntity>();
            InitializeEntityCommands<LImageCollectionItemEntity>();
            InitializeEntityCommands<LImageEntity>();
            InitializeEntityCommands<LDesktopElementEntity>();
            InitializeEntityCommands<LWebElementEntity>();
            InitializeEntityCommands<LCodeCSharpEntity>();
            InitializeEntityCommands<AssemblyReferenceEntity>();
            InitializeEntityCommands<ScheduleHierarchy>();
            InitializeEntityCommands<ScheduleHierarchyItemMetadata>();
            InitializeEntityCommands<ScheduleInfo>();
            InitializeEntityCommands<ScheduleHierarchySortOrder>();
            InitializeEntityCommands<ScheduleFullInfo>();
            InitializeEntityCommands<ScheduleFlow>();
            InitializeEntityCommands<ScheduleEnvironment>();
            InitializeEntityCommands<ScheduleVariable>();
            InitializeEntityCommands<ScheduleAction>();
            InitializeEntityCommands<ScheduleHistory>();
            //Settings
            InitializeEntityCommands<SmtpSettings>();
            InitializeEntityCommands<RetentionSettings>();
            InitializeEntityCommands<WebCaseProxySettings>();
            InitializeEntityCommands<HttpProxySettings>();
            InitializeEntityCommands<DefaultFlowSettings>();
            InitializeEntityCommands<CollaborationSettings>();
            InitializeEntityCommands<SchedulerSettings>();
            InitializeEntityCommands<CommonSettings>();

            InitializeEntityCommands<EnvironmentHierarchySortOrder>();
            InitializeEntityCommands<FlowTreeHierarchyItemSortOrder>();
            InitializeEntityCommands<ReportHierarchySortOrder>();
            InitializeEntityCommands<HierarchyItemMetadata>();
            InitializeEntityCommands<FlowTreeHierarchyItem>();

            InitializeEntityCommands<AutomationRun>();
            InitializeEntityCommands<AutomationRunItem>();
            InitializeEntityCommands<AutomationRunItemKeyframe>();
            InitializeEntityCommands<ScreenshotAutomationRunItemKeyframe>();
            InitializeEntityCommands<RectKeyframeMetaData>();
            InitializeEntityCommands<PointKeyframeMetaData>();

            InitializeEntityCommands<BuildingBlockRunTimeEntity>();

            InitializeEntityCommands<DashboardHierarchyItemSortOrder>();
            InitializeEntityCommands<DashboardHierarchyItemMetadata>();
            InitializeEntityCommands<DashboardHierarchyItem>();
            InitializeEntityCommands<Widget>();
            InitializeEntityCommands<WidgetFullInfo>();
            InitializeEntityCommands<DashboardWidgetSortOrder>();
            InitializeEntityCommands<WidgetEnvironmentHierarchyFilter>();
            InitializeEntityCommands<WidgetFlowHierarchyFilter>();
            InitializeEntityCommands<WidgetScheduleHierarchyFilter>();


            InitializeEntityCommands<ActiveDirectoryGroupRole>();
            InitializeEntityCommands<ActiveDirectoryUserRole>();
            InitializeEntityCommands<UserActivityInfo>();
            InitializeEntityCommands<PrineRo.Entities.Licensing.User>();
            InitializeEntityCommands<ADUserShortInfo>();

            InitializeEntityCommands<LicenseToken>();
            InitializeEntityCommands<AccessToken>();

            InitializeEntityCommands<PointKeyframeMetaData>();

            InitializeEntityCommands<PermanentVariable>();
            // Init RevisionHistory
            InitializeEntityCommands<RevisionInfo>();
            InitializeEntityCommands<DataFileRevision>();

            InitializeEntityCommands<DesktopElementRevision>();
            InitializeEntityCommands<DesktopFieldRevision>();
            InitializeEntityCommands<DesktopPatternMethodRevision>();

            InitializeEntityCommands<WebElementRevision>();
            InitializeEntityCommands<WebFieldRevision>();

            InitializeEntityCommands<FlowInfoRevision>();
            InitializeEntityCommands<SubFlowRevision>();

            InitializeEntityCommands<InteractiveImageRevision>();
            InitializeEntityCommands<ImageCollectionRevision>();
            InitializeEntityCommands<ImageCollectionItemRevision>();

            InitializeEntityCommands<FlowchartRevision>();
            InitializeEntityCommands<BuildingBlockRevision>();
            InitializeEntityCommands<FlowPropertyRevision>();
            InitializeEntityCommands<ConnectedPropertyRevision>();
            InitializeEntityCommands<LBooleanRevision>();
            InitializeEntityCommands<LNumberRevision>();
            InitializeEntityCommands<LDateRevision>();
            InitializeEntityCommands<LDateTimeRevision>();
            InitializeEntityCommands<LTextEntityRevision>();
            InitializeEntityCommands<LPositionRevision>();
            InitializeEntityCommands<LAreaRevision>();
            InitializeEntityCommands<LTimeRevision>();
            InitializeEntityCommands<LFileRevision>();
            InitializeEntityCommands<LImageCollectionRevision>();
            InitializeEntityCommands<LImageRevision>();
            InitializeEntityCommands<LImageCollectionItemRevision>();
            InitializeEntityCommands<LDesktopElementRevision>();
            InitializeEntityCommands<LWebElementRevision>();
            InitializeEntityCommands<LCodeCSharpRevision>();
            InitializeEntityCommands<AssemblyReferenceRevision>();

            InitializeEntityCommands<AuditLogItem>();
            InitializeEntityCommands<EnvironmentUsageInfo>();
        }

        /// <summary>
        /// Builds nine commands per type, keyed by the type's name. Select queries need only the
        /// type; insert, replace, update and delete queries also take the shared adapter.
        /// </summary>
        private void InitializeEntityCommands<T>() where T : BaseAsset
        {
            // The table name is the bare type name with no namespace, so two entity types with the
            // same name would share one set of commands.
            var tabelName = typeof(T).Name;
            Instance.RegisterCommand(tabelName, CommandType.Select,
                EntityMapManager.GetSelectQuery<T>());

            Instance.RegisterCommand(tabelName, CommandType.SelectAll,
                EntityMapManager.GetSelectAllQuery<T>());

            Instance.RegisterCommand(tabelName, CommandType.SelectRange,
                EntityMapManager.GetSelectRangeQuery<T>());

            Instance.RegisterCommand(tabelName, CommandType.SelectOne,
                EntityMapManager.GetSelectOneQuery<T>());


            Instance.RegisterCommand(tabelName, CommandType.Insert,
                EntityMapManager.GetInsertQuery<T>(adapter));

            Instance.RegisterCommand(tabelName, CommandType.InsertOrReplace,
                EntityMapManager.GetInsertOrReplaceQuery<T>(adapter));

            Instance.RegisterCommand(tabelName, CommandType.Update,
                EntityMapManager.GetUpdateQuery<T>(adapter));

            Instance.RegisterCommand(tabelName, CommandType.Delete,
                EntityMapManager.GetDeleteQuery<T>(adapter));

            Instance.RegisterCommand(tabelName, CommandType.DeleteRange,
                EntityMapManager.GetDeleteRangeQuery<T>(adapter));
        }
    }
}

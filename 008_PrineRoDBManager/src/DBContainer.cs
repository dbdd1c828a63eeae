using PrineRo.Common.Exceptions;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.Manager.Managers.EntityManagers;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.AuditDBUpgrader;
using PrineRo.DB.Manager.Upgrader.AutomationRunDBUpgrader;
using PrineRo.DB.Manager.Upgrader.KeyframeDBUpgrader;
using PrineRo.DB.Manager.Upgrader.MainDbUpgrader;
using PrineRo.DB.Manager.Upgrader.MediaDBUpgrader;
using PrineRo.DB.Manager.Upgrader.RevisionHistoryDBUpgrader;
using PrineRo.DB.Manager.Upgrader.SettingsDBUpgrader;
using PrineRo.DB.Manager.Upgrader.UsersDBUpgrader;
using PrineRo.Entities;
using PrineRo.Entities.AutomationRuns;
using PrineRo.Entities.AutomationRuns.Keyframes;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Images;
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
using Unity;
using Unity.Resolution;
using AccessToken = PrineRo.Entities.Licensing.AccessToken;
using User = PrineRo.Entities.Licensing.User;

namespace PrineRo.DB.Manager
{
	public static class DBContainer
	{
		private static IUnityContainer container;
		/// <summary>
		/// This is evaluated on each access and only used to build the error text.
		/// </summary>
		private static string ThisFullName => typeof( DBContainer ).FullName;

		public static void Initialize( IUnityContainer unityContainer )
		{
			// The container is kept only as a reference. Calling Initialize again replaces it and
			// registers everything on the new container; the old container keeps its own
			// registrations.
			container = unityContainer;

			//---------------Upgraders---------------

			container.RegisterType<IDBUpgrader<IMainDBContext>, MainDBUpgrader>();
			container.RegisterType<IDBUpgrader<IMediaDBContext>, MediaDBUpgrader>();
			container.RegisterType<IDBUpgrader<ISettingsDBContext>, SettingsDBUpgrader>();
			container.RegisterType<IDBUpgrader<IAutomationRunDBContext>, AutomationRunDBUpgrader>();
			container.RegisterType<IDBUpgrader<IKeyframeDBContext>, KeyframeDBUpgrader>();
			container.RegisterType<IDBUpgrader<IUsersDBContext>, UsersDBUpgrader>();
			container.RegisterType<IDBUpgrader<IRevisionHistoryDBContext>, RevisionHistoryDBUpgrader>();
			container.RegisterType<IDBUpgrader<IAuditDBContext>, AuditDBUpgrader>();
			//Contexts
			container.RegisterSingleton<IMainDBContext, MainDBSQLiteContext>();
			container.RegisterSingleton<IMediaDBContext, MediaDBSQLiteContext>();
			container.RegisterSingleton<ISettingsDBContext, SettingsDBSQLiteContext>();
			container.RegisterSingleton<IAutomationRunDBContext, AutomationRunDBSQLiteContext>();
			container.RegisterSingleton<IKeyframeDBContext, KeyframesDBSQLiteContext>();
			container.RegisterSingleton<IUsersDBContext, UsersDBSQLiteContext>();
			container.RegisterSingleton<IRevisionHistoryDBContext, RevisionHistoryDBSQLiteContext>();
			container.RegisterSingleton<IAuditDBContext, AuditDBSQLiteContext>();

			//Sessions
			container.RegisterType<IMainDBSession, MainDBSession>();
			container.RegisterType<IMediaDBSession, MediaDBSession>();
			container.RegisterType<ISettingsDBSession, SettingsDBSession>();
			container.RegisterType<IAutomationRunDBSession, AutomationRunDBSession>();
			container.RegisterType<IKeyframeDBSession, KeyframeDBSession>();
			container.RegisterType<IUsersDBSession, UsersDBSession>();
			container.RegisterType<IRevisionHistoryDBSession, RevisionHistoryDBSession>();
			container.RegisterType<IAuditDBSession, AuditDBSession>();

			//-----SPECIFIC DI CONFIGURATION FOR IBaseEntityManager!-----

			//Environments
			container.RegisterType<IEnvironmentHierarchyEntityManager, EnvironmentHierarchyEntityManager>();
			// EnvironmentHierarchyEntityManager is reached through three keys: its own interface,
			// the generic hierarchy interface and IBaseEntityManager<EnvironmentHierarchy>. A
			// caller using any of the three gets the same class.
			container.RegisterType<IHierarchyEntityManager<EnvironmentHierarchy>, EnvironmentHierarchyEntityManager>();
			container.RegisterType<IBaseEntityManager<EnvironmentHierarchyItemMetadata>, MainDBEntityManager<EnvironmentHierarchyItemMetadata>>();
			// Sort-order types are registered under both IBaseEntityManager and
			// ISortEntityManager, so the generic path and the sort-specific path resolve the same
			// class.
			container.RegisterType<IBaseEntityManager<EnvironmentHierarchySortOrder>, SortEntityManager<EnvironmentHierarchySortOrder>>();
			container.RegisterType<ISortEntityManager<EnvironmentHierarchySortOrder>, SortEntityManager<EnvironmentHierarchySortOrder>>();
			// This key lets GetBaseManager<EnvironmentHierarchy> return the hierarchy manager
			// rather than a plain per-database manager.
			container.RegisterType<IBaseEntityManager<EnvironmentHierarchy>, EnvironmentHierarchyEntityManager>();
			container.RegisterType<IEnvironmentInfoManager<EnvironmentInfo>, EnvironmentInfoManager<EnvironmentInfo>>();
			container.RegisterType<IEnvironmentInfoManager<EnvironmentAgent>, EnvironmentInfoManager<EnvironmentAgent>>();
			container.RegisterType<IEnvironmentInfoManager<EnvironmentBrowserStack>, EnvironmentInfoManager<EnvironmentBrowserStack>>();
			container.RegisterType<IEnvironmentInfoManager<EnvironmentGrid>, EnvironmentInfoManager<EnvironmentGrid>>();
			container.RegisterType<IEnvironmentInfoManager<EnvironmentSauceLab>, EnvironmentInfoManager<EnvironmentSauceLab>>();
			container.RegisterType<IEnvironmentInfoManager<EnvironmentGridlastic>, EnvironmentInfoManager<EnvironmentGridlastic>>();

			//Images
			container.RegisterType<IBaseEntityManager<InteractiveImageInfo>, MainDBSoftDeletableEntityManager<InteractiveImageInfo>>();
			container.RegisterType<IBaseEntityManager<OriginalImageSource>, MediaDBEntityManager<OriginalImageSource>>();
			container.RegisterType<IBaseEntityManager<PreviewImageSource>, MediaDBEntityManager<PreviewImageSource>>();

			//Data file
			container.RegisterType<IBaseEntityManager<DataFileInfo>, MainDBSoftDeletableEntityManager<DataFileInfo>>();
			container.RegisterType<IBaseEntityManager<PermanentVariable>, MainDBEntityManager<PermanentVariable>>();
			container.RegisterType<IBaseEntityManager<DataFileSource>, MediaDBEntityManager<DataFileSource>>();

			//UiElements
			container.RegisterType<IBaseEntityManager<DesktopElementInfo>, MainDBSoftDeletableEntityManager<DesktopElementInfo>>();
			// The strategy holder managers are also registered under their own interfaces, which
			// lets GetManager reach them as well as GetBaseManager.
			container.RegisterType<IBaseEntityManager<DesktopStrategyHolder>, DesktopElementStrategyHolderManager>();
			container.RegisterType<IBaseEntityManager<WebStrategyHolder>, WebElementStrategyHolderManager>();

			container.RegisterType<IDesktopElementStrategyHolderManager, DesktopElementStrategyHolderManager>();
			container.RegisterType<IWebElementStrategyHolderManager, WebElementStrategyHolderManager>();

			container.RegisterType<IBaseEntityManager<WebElementInfo>, MainDBSoftDeletableEntityManager<WebElementInfo>>();
			// Element item types get both IBaseEntityManager and IElementItemEntityManager keys
			// that point to ElementItemEntityManager.
			container.RegisterType<IBaseEntityManager<WebDynamicFieldEntity>, ElementItemEntityManager<WebDynamicFieldEntity>>();
			container.RegisterType<IBaseEntityManager<DesktopDynamicFieldEntity>, ElementItemEntityManager<DesktopDynamicFieldEntity>>();
			container.RegisterType<IBaseEntityManager<DesktopElementPatternMethodEntity>, ElementItemEntityManager<DesktopElementPatternMethodEntity>>();

			container.RegisterType<IElementItemEntityManager<WebDynamicFieldEntity>, ElementItemEntityManager<WebDynamicFieldEntity>>();
			container.RegisterType<IElementItemEntityManager<DesktopDynamicFieldEntity>, ElementItemEntityManager<DesktopDynamicFieldEntity>>();
			container.RegisterType<IElementItemEntityManager<DesktopElementPatternMethodEntity>, ElementItemEntityManager<DesktopElementPatternMethodEntity>>();
			//Flows
			container.RegisterType<IFlowInfoEntityManager, FlowInfoEntityManager>();
			container.RegisterType<IBaseEntityManager<FlowInfo>, MainDBSoftDeletableEntityManager<FlowInfo>>();

			container.RegisterType<IBaseEntityManager<SubFlowInfo>, MainDBSoftDeletableEntityManager<SubFlowInfo>>();
			container.RegisterType<ISubflowEntityEntityManager, SubflowEntityEntityManager>();

			container.RegisterType<IBaseEntityManager<Flowchart>, MainDBSoftDeletableEntityManager<Flowchart>>();
			container.RegisterType<IFlowchartEntityManager, FlowchartEntityManager>();

			// For building blocks and flow properties, both keys point to the same specialised
			// class.
			container.RegisterType<IBaseEntityManager<BuildingBlockInfo>, BuildingBlockEntityManager>();
			container.RegisterType<IBuildingBlockEntityManager, BuildingBlockEntityManager>();

			container.RegisterType<IBaseEntityManager<FlowPropertyInfo>, FlowpropertyEntityManager>();
			container.RegisterType<IFlowpropertyEntityManager, FlowpropertyEntityManager>();

			container.RegisterType<IBaseEntityManager<ConnectedPropertyInfo>, MainDBEntityManager<ConnectedPropertyInfo>>();
			container.RegisterType<IConnectedPropertyInfoEntityManager, ConnectedPropertyInfoEntityManager>();

			//LValueBase
			//LValueInfo container
			container.RegisterType<IBaseEntityManager<LBooleanEntity>, MainDBEntityManager<LBooleanEntity>>();
			container.RegisterType<IBaseEntityManager<LNumberEntity>, MainDBEntityManager<LNumberEntity>>();
			container.RegisterType<IBaseEntityManager<LDateEntity>, MainDBEntityManager<LDateEntity>>();
			container.RegisterType<IBaseEntityManager<LDateTimeEntity>, MainDBEntityManager<LDateTimeEntity>>();
			container.RegisterType<IBaseEntityManager<LTimeEntity>, MainDBEntityManager<LTimeEntity>>();
			container.RegisterType<IBaseEntityManager<LTextEntity>, MainDBEntityManager<LTextEntity>>();
			container.RegisterType<IBaseEntityManager<LPositionEntity>, MainDBEntityManager<LPositionEntity>>();
			container.RegisterType<IBaseEntityManager<LAreaEntity>, MainDBEntityManager<LAreaEntity>>();
			container.RegisterType<IBaseEntityManager<LFileEntity>, MainDBEntityManager<LFileEntity>>();
			container.RegisterType<IBaseEntityManager<LDesktopElementEntity>, MainDBEntityManager<LDesktopElementEntity>>();
			container.RegisterType<IBaseEntityManager<LWebElementEntity>, MainDBEntityManager<LWebElementEntity>>();
			container.RegisterType<IBaseEntityManager<LImageEntity>, MainDBEntityManager<LImageEntity>>();
			container.RegisterType<IBaseEntityManager<LImageCollectionEntity>, MainDBEntityManager<LImageCollectionEntity>>();

			//LValuesItems entity manager
			container.RegisterType<IBaseEntityManager<LImageCollectionItemEntity>, MainDBEntityManager<LImageCollectionItemEntity>>();
			container.RegisterType<ILCollectionItemEntityManager<LImageCollectionItemEntity>, LImageCollectionItemEntityManager>();

			// Only the value types listed here get an ILValueInfoEntityManager mapping; the others
			// are reachable only through IBaseEntityManager.
			container.RegisterType<ILValueInfoEntityManager<LImageCollectionItemEntity>, LValueInfoEntityManager<LImageCollectionItemEntity>>();
			container.RegisterType<ILValueInfoEntityManager<LImageCollectionEntity>, LValueInfoEntityManager<LImageCollectionEntity>>();
			container.RegisterType<ILValueInfoEntityManager<LImageEntity>, LValueInfoEntityManager<LImageEntity>>();
			container.RegisterType<ILValueInfoEntityManager<LWebElementEntity>, LValueInfoEntityManager<LWebElementEntity>>();
			container.RegisterType<ILValueInfoEntityManager<LDesktopElementEntity>, LValueInfoEntityManager<LDesktopElementEntity>>();
			container.RegisterType<ILValueInfoEntityManager<LFileEntity>, LValueInfoEntityManager<LFileEntity>>();

			container.RegisterType<IBaseEntityManager<LCodeCSharpEntity>, MainDBEntityManager<LCodeCSharpEntity>>();
			container.RegisterType<IBaseEntityManager<AssemblyReferenceEntity>, MainDBEntityManager<AssemblyReferenceEntity>>();
			container.RegisterType<IAssemblyReferenceEntityManager, AssemblyReferenceEntityManager>();
			// When an unnamed mapping for the same interface is registered again, it replaces the
			// earlier one, so the last registration of a key is the one used.
			container.RegisterType<IBaseEntityManager<LCodeCSharpEntity>, MainDBEntityManager<LCodeCSharpEntity>>();

			container.RegisterType<IFlowTreeHierarchyEntityManager, FlowTreeHierarchyEntityManager>();
			container.RegisterType<IHierarchyEntityManager<FlowTreeHierarchyItem>, FlowTreeHierarchyEntityManager>();

			// The flow tree hierarchy follows the same triple-key pattern as the environment
			// hierarchy.
			container.RegisterType<IBaseEntityManager<FlowTreeHierarchyItem>, FlowTreeHierarchyEntityManager>();
			container.RegisterType<IBaseEntityManager<HierarchyItemMetadata>, MainDBEntityManager<HierarchyItemMetadata>>();

			// The generic key for this sort-order type maps to MainDBEntityManager, while
			// ISortEntityManager maps to SortEntityManager. Which class a caller gets depends on
			// the interface it asks for.
			container.RegisterType<IBaseEntityManager<FlowTreeHierarchyItemSortOrder>, MainDBEntityManager<FlowTreeHierarchyItemSortOrder>>();
			container.RegisterType<ISortEntityManager<FlowTreeHierarchyItemSortOrder>, SortEntityManager<FlowTreeHierarchyItemSortOrder>>();

			container.RegisterType<IDashboardHierarchyEntityManager, DashboardHierarchyEntityManager>();
			container.RegisterType<IHierarchyEntityManager<DashboardHierarchyItem>, DashboardHierarchyEntityManager>();

			container.RegisterType<IBaseEntityManager<DashboardHierarchyItem>, DashboardHierarchyEntityManager>();
			container.RegisterType<IBaseEntityManager<DashboardHierarchyItemMetadata>, MainDBEntityManager<DashboardHierarchyItemMetadata>>();

			container.RegisterType<IBaseEntityManager<DashboardHierarchyItemSortOrder>, SortEntityManager<DashboardHierarchyItemSortOrder>>();
			container.RegisterType<ISortEntityManager<DashboardHierarchyItemSortOrder>, SortEntityManager<DashboardHierarchyItemSortOrder>>();

			// Each widget filter type needs its own closed registration because the open generic
			// is not registered.
			container.RegisterType<IWidgetFilterManager<WidgetEnvironmentHierarchyFilter>, WidgetFilterManager<WidgetEnvironmentHierarchyFilter>>();
			container.RegisterType<IWidgetFilterManager<WidgetFlowHierarchyFilter>, WidgetFilterManager<WidgetFlowHierarchyFilter>>();
			container.RegisterType<IWidgetFilterManager<WidgetScheduleHierarchyFilter>, WidgetFilterManager<WidgetScheduleHierarchyFilter>>();

			container.RegisterType<IBaseEntityManager<Widget>, MainDBEntityManager<Widget>>();
			container.RegisterType<IBaseEntityManager<WidgetFullInfo>, MainDBEntityManager<WidgetFullInfo>>();
			container.RegisterType<IWidgetFullInfoEntityManager, WidgetFullInfoEntityManager>();

			container.RegisterType<IBaseEntityManager<DashboardWidgetSortOrder>, SortEntityManager<DashboardWidgetSortOrder>>();
			container.RegisterType<ISortEntityManager<DashboardWidgetSortOrder>, SortEntityManager<DashboardWidgetSortOrder>>();

			container.RegisterType<IBaseEntityManager<ImageCollectionInfo>, MainDBSoftDeletableEntityManager<ImageCollectionInfo>>();
			container.RegisterType<IBaseEntityManager<ImageCollectionNestingItem>, MainDBEntityManager<ImageCollectionNestingItem>>();
			container.RegisterType<ICollectionNestingItemManager<ImageCollectionNestingItem>, ImageCollectionNestingItemManager>();

			// Report filters other than the common filter are reachable only through
			// IReportFilterManager<T>, not through GetBaseManager.
			container.RegisterType<IBaseEntityManager<ReportCommonFilter>, MainDBEntityManager<ReportCommonFilter>>();
			container.RegisterType<IReportFilterManager<ReportEnvironmentFilter>, ReportFilterManager<ReportEnvironmentFilter>>();
			container.RegisterType<IReportFilterManager<ReportFlowFilter>, ReportFilterManager<ReportFlowFilter>>();
			container.RegisterType<IReportFilterManager<ReportProjectsFilter>, ReportFilterManager<ReportProjectsFilter>>();
			container.RegisterType<IReportFilterManager<ReportSchedulesFilter>, ReportFilterManager<ReportSchedulesFilter>>();

			container.RegisterType<IReportHierarchyEntityManager, ReportHierarchyEntityManager>();
			container.RegisterType<IHierarchyEntityManager<ReportHierarchy>, ReportHierarchyEntityManager>();

			container.RegisterType<IBaseEntityManager<ReportHierarchyItemMetadata>, MainDBEntityManager<ReportHierarchyItemMetadata>>();
			container.RegisterType<IBaseEntityManager<ReportHierarchy>, ReportHierarchyEntityManager>();
			container.RegisterType<IBaseEntityManager<ReportInfo>, MainDBSoftDeletableEntityManager<ReportInfo>>();

			container.RegisterType<ISortEntityManager<ReportHierarchySortOrder>, SortEntityManager<ReportHierarchySortOrder>>();
			container.RegisterType<IBaseEntityManager<ReportHierarchySortOrder>, SortEntityManager<ReportHierarchySortOrder>>();

			// The schedule hierarchy has no IHierarchyEntityManager<ScheduleHierarchy> key, unlike
			// the other hierarchies.
			container.RegisterType<IScheduleTreeHierarchyEntityManager, ScheduleHierarchyEntityManager>();
			container.RegisterType<IBaseEntityManager<ScheduleHierarchy>, ScheduleHierarchyEntityManager>();

			container.RegisterType<IBaseEntityManager<ScheduleHierarchyItemMetadata>, MainDBEntityManager<ScheduleHierarchyItemMetadata>>();
			container.RegisterType<IBaseEntityManager<ScheduleInfo>, MainDBSoftDeletableEntityManager<ScheduleInfo>>();
			container.RegisterType<IScheduleInfoEntityManager, ScheduleInfoEntityManager>();

			container.RegisterType<ISortEntityManager<ScheduleHierarchySortOrder>, SortEntityManager<ScheduleHierarchySortOrder>>();
			container.RegisterType<IBaseEntityManager<ScheduleHierarchySortOrder>, SortEntityManager<ScheduleHierarchySortOrder>>();

			// ScheduleEnvironment and ScheduleFlow have only the IScheduleEntityManager key, so
			// GetBaseManager cannot resolve them.
			container.RegisterType<IScheduleEntityManager<ScheduleAction>, ScheduleActionManager<ScheduleAction>>();
			container.RegisterType<IBaseEntityManager<ScheduleAction>, ScheduleActionManager<ScheduleAction>>();
			container.RegisterType<IScheduleEntityManager<ScheduleEnvironment>, ScheduleEnvironmentManager<ScheduleEnvironment>>();
			container.RegisterType<IScheduleEntityManager<ScheduleFlow>, ScheduleCaseManager<ScheduleFlow>>();

			container.RegisterType<IScheduleEntityManager<ScheduleVariable>, ScheduleVariableManager<ScheduleVariable>>();
			container.RegisterType<IBaseEntityManager<ScheduleVariable>, ScheduleVariableManager<ScheduleVariable>>();

			container.RegisterType<IScheduleEntityManager<ScheduleHistory>, ScheduleHistoryManager<ScheduleHistory>>();
			container.RegisterType<IBaseEntityManager<ScheduleHistory>, ScheduleHistoryManager<ScheduleHistory>>();

			// All settings types use the settings-database manager.
			container.RegisterType<IBaseEntityManager<SmtpSettings>, SettingsDBEntityManager<SmtpSettings>>();
			container.RegisterType<IBaseEntityManager<SchedulerSettings>, SettingsDBEntityManager<SchedulerSettings>>();
			container.RegisterType<IBaseEntityManager<RetentionSettings>, SettingsDBEntityManager<RetentionSettings>>();
			container.RegisterType<IBaseEntityManager<DefaultFlowSettings>, SettingsDBEntityManager<DefaultFlowSettings>>();
			container.RegisterType<IBaseEntityManager<CollaborationSettings>, SettingsDBEntityManager<CollaborationSettings>>();
			container.RegisterType<IBaseEntityManager<CommonSettings>, SettingsDBEntityManager<CommonSettings>>();
			container.RegisterType<IBaseEntityManager<WebCaseProxySettings>, SettingsDBEntityManager<WebCaseProxySettings>>();
			container.RegisterType<IBaseEntityManager<HttpProxySettings>, SettingsDBEntityManager<HttpProxySettings>>();

			// Keyframe and runtime managers are keyed by IEntityOfAutomationRunItemManager<T>. The
			// screenshot keyframe and building block runtime use non-generic classes.
			container.RegisterType<IEntityOfAutomationRunItemManager<AutomationRunItemKeyframe>, AutomationRunItemKeyframeEntityManager<AutomationRunItemKeyframe>>();
			container.RegisterType<IEntityOfAutomationRunItemManager<ScreenshotAutomationRunItemKeyframe>, AutomationRunItemScreenshotKeyframeEntityManager>();
			container.RegisterType<IKeyFrameMetadataEntityManager<PointKeyframeMetaData>, KeyFrameMetadataEntityManager<PointKeyframeMetaData>>();
			container.RegisterType<IKeyFrameMetadataEntityManager<RectKeyframeMetaData>, KeyFrameMetadataEntityManager<RectKeyframeMetaData>>();

			// AutomationRun resolves to different classes through its base key and its specific
			// key; AutomationRunItem resolves to one class through both.
			container.RegisterType<IBaseEntityManager<AutomationRun>, AutomationRunDBEntityManager<AutomationRun>>();
			container.RegisterType<IAutomationRunEntityManager<AutomationRun>, AutomationRunEntityManager<AutomationRun>>();
			container.RegisterType<IAutomationRunItemEntityManager<AutomationRunItem>, AutomationRunItemEntityManager<AutomationRunItem>>();
			container.RegisterType<IBaseEntityManager<AutomationRunItem>, AutomationRunItemEntityManager<AutomationRunItem>>();
			container.RegisterType<IEntityOfAutomationRunItemManager<BuildingBlockRunTimeEntity>, AutomationBuildingBlockRunTimeManager>();

			// The hierarchy filter registrations reuse the generic
			// ScheduleHierarchyEntityManager<T> for report filters too. This is a different class
			// from the non-generic ScheduleHierarchyEntityManager registered earlier.
			container.RegisterType<IHierarchyFilterEntityManager<ScheduleEnvironment>, ScheduleHierarchyEntityManager<ScheduleEnvironment>>();
			container.RegisterType<IHierarchyFilterEntityManager<ScheduleFlow>, ScheduleHierarchyEntityManager<ScheduleFlow>>();
			container.RegisterType<IHierarchyFilterEntityManager<ReportEnvironmentFilter>, ScheduleHierarchyEntityManager<ReportEnvironmentFilter>>();
			container.RegisterType<IHierarchyFilterEntityManager<ReportSchedulesFilter>, ScheduleHierarchyEntityManager<ReportSchedulesFilter>>();

			// User, token and role types go through the users-database managers; ADUserShortInfo
			// uses the variant without soft deletion.
			container.RegisterType<IBaseEntityManager<User>, UsersDBSoftDeletableEntityManager<User>>();
			container.RegisterType<IUserActivityEntityManager, UserActivityEntityManager>();
			container.RegisterType<IBaseEntityManager<ADUserShortInfo>, UsersDBEntityManager<ADUserShortInfo>>();
			container.RegisterType<IBaseEntityManager<LicenseToken>, UsersDBSoftDeletableEntityManager<LicenseToken>>();
			container.RegisterType<IBaseEntityManager<AccessToken>, UsersDBSoftDeletableEntityManager<AccessToken>>();
			container.RegisterType<IBaseEntityManager<ActiveDirectoryUserRole>, UsersDBSoftDeletableEntityManager<ActiveDirectoryUserRole>>();
			container.RegisterType<IBaseEntityManager<ActiveDirectoryGroupRole>, UsersDBSoftDeletableEntityManager<ActiveDirectoryGroupRole>>();

			// These managers are not tied to an entity type and are resolved through Get or
			// GetManager by interface.
			container.RegisterType<ISortManager, SortManager>();
			container.RegisterType<IVacuumManager, VacuumManager>();

			container.RegisterType<IRevisionHistoryInfoManager, RevisionHistoryInfoManager>();

			// Revision managers are reachable only through their revision interfaces, never
			// through IBaseEntityManager, so GetBaseManager cannot return them.
			container.RegisterType<IRevisionHistoryDBEntityManager<DataFileRevision>, RevisionHistoryDBEntityManager<DataFileRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityManager<DesktopElementRevision>, RevisionHistoryDBEntityManager<DesktopElementRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<DesktopFieldRevision>, RevisionHistoryDBEntityItemManager<DesktopFieldRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<DesktopPatternMethodRevision>, RevisionHistoryDBEntityItemManager<DesktopPatternMethodRevision>>();

			container.RegisterType<IRevisionHistoryDBEntityManager<WebElementRevision>, RevisionHistoryDBEntityManager<WebElementRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<WebFieldRevision>, RevisionHistoryDBEntityItemManager<WebFieldRevision>>();

			container.RegisterType<IRevisionHistoryDBEntityManager<FlowInfoRevision>, RevisionHistoryDBEntityManager<FlowInfoRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityManager<SubFlowRevision>, RevisionHistoryDBEntityManager<SubFlowRevision>>();
			// The fully qualified name selects the class in the Revision namespace, which is not
			// imported at the top of the file.
			container.RegisterType<IRevisionHistoryDBBaseFlowRevisionManager<FlowInfoRevision>, PrineRo.DB.Manager.Managers.EntityManagers.Revision.RevisionHistoryDBBaseFlowRevisionManager<FlowInfoRevision>>();
			container.RegisterType<IRevisionHistoryDBBaseFlowRevisionManager<SubFlowRevision>, PrineRo.DB.Manager.Managers.EntityManagers.Revision.RevisionHistoryDBBaseFlowRevisionManager<SubFlowRevision>>();

			container.RegisterType<IRevisionHistoryDBEntityManager<InteractiveImageRevision>, RevisionHistoryDBEntityManager<InteractiveImageRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityManager<ImageCollectionRevision>, RevisionHistoryDBEntityManager<ImageCollectionRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<ImageCollectionItemRevision>, RevisionHistoryDBEntityItemManager<ImageCollectionItemRevision>>();

			container.RegisterType<IRevisionHistoryDBEntityManager<FlowchartRevision>, RevisionHistoryDBEntityManager<FlowchartRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<BuildingBlockRevision>, RevisionHistoryDBEntityItemManager<BuildingBlockRevision>>();

			container.RegisterType<IRevisionHistoryDBEntityItemManager<FlowPropertyRevision>, RevisionHistoryDBEntityItemManager<FlowPropertyRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<ConnectedPropertyRevision>, RevisionHistoryDBEntityItemManager<ConnectedPropertyRevision>>();

			// Each revision type of a value needs its own registration, mirroring the value entity
			// list above.
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LBooleanRevision>, RevisionHistoryDBEntityItemManager<LBooleanRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LNumberRevision>, RevisionHistoryDBEntityItemManager<LNumberRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LDateRevision>, RevisionHistoryDBEntityItemManager<LDateRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LDateTimeRevision>, RevisionHistoryDBEntityItemManager<LDateTimeRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LTextEntityRevision>, RevisionHistoryDBEntityItemManager<LTextEntityRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LPositionRevision>, RevisionHistoryDBEntityItemManager<LPositionRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LAreaRevision>, RevisionHistoryDBEntityItemManager<LAreaRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LTimeRevision>, RevisionHistoryDBEntityItemManager<LTimeRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LFileRevision>, RevisionHistoryDBEntityItemManager<LFileRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LImageCollectionRevision>, RevisionHistoryDBEntityItemManager<LImageCollectionRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LImageRevision>, RevisionHistoryDBEntityItemManager<LImageRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LImageCollectionItemRevision>, RevisionHistoryDBEntityItemManager<LImageCollectionItemRevision>>();

			container.RegisterType<IRevisionHistoryDBEntityItemManager<LDesktopElementRevision>, RevisionHistoryDBEntityItemManager<LDesktopElementRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LWebElementRevision>, RevisionHistoryDBEntityItemManager<LWebElementRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<LCodeCSharpRevision>, RevisionHistoryDBEntityItemManager<LCodeCSharpRevision>>();
			container.RegisterType<IRevisionHistoryDBEntityItemManager<AssemblyReferenceRevision>, RevisionHistoryDBEntityItemManager<AssemblyReferenceRevision>>();

			container.RegisterType<IAuditLogEntityManager, AuditLogEntityManager>();
			container.RegisterType<IEnvironmentUsageInfoEntityManager, EnvironmentUsageInfoEntityManager>();
		}

		/// <summary>
		/// Resolves any registered or constructible type without a session. Types whose
		/// constructors need a session must go through GetBaseManager or GetManager instead.
		/// </summary>
		public static T Get<T>()
		{
			CheckInstance();
			return container.Resolve<T>();
		}

		/// <summary>
		/// Only types that have an IBaseEntityManager&lt;T&gt; registration in Initialize can be
		/// resolved here. A type with no registration falls back to Unity's own resolution and
		/// fails, because the interface cannot be constructed.
		/// </summary>
		public static IBaseEntityManager<T> GetBaseManager<T>( IDBSession session ) where T : IBaseAsset, new()
		{
			CheckInstance();
			// The override targets constructor parameters named "session", so the concrete
			// manager's constructor must keep that parameter name. If it is renamed, Unity no
			// longer uses the passed session and tries to build an IDBSession itself.
			return container.Resolve<IBaseEntityManager<T>>( new ParameterOverride( "session", session ) );
		}

		/// <summary>
		/// T is limited to IBaseDBSessionManager, so this handles the interface-keyed managers such
		/// as IFlowInfoEntityManager, while GetBaseManager is keyed by entity type.
		/// </summary>
		public static T GetManager<T>( IDBSession session ) where T : IBaseDBSessionManager
		{
			CheckInstance();
			// This uses the same parameter-name rule as GetBaseManager: T, or the type it is
			// mapped to, needs a constructor parameter called "session" for the given session to
			// reach it.
			return container.Resolve<T>( new ParameterOverride( "session", session ) );
		}

		/// <summary>
		/// Every public accessor calls this first, so using the container before Initialize throws
		/// InitializationException instead of a NullReferenceException.
		/// </summary>
		private static void CheckInstance()
		{
			if( container == null ) throw new InitializationException( ThisFullName, "Instance could not be null. Necessary to Initialize " + ThisFullName );
		}
	}
}

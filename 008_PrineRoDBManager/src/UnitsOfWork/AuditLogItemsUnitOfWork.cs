using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Logging;
using Calvanix.Common.Global.Times;
using Calvanix.Common.Global;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork.Licensing;
using PrineRo.Entities.Audit;
using PrineRo.Base.DB;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Schedules;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    public static class AuditLogItemsUnitOfWork
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        #region GetWithoutDetails

        /// <summary>
        /// Returns the raw entries with EditorName not filled in.
        /// </summary>
        public static List<AuditLogItem> GetWithoutDetails()
        {
            return DBSessionHelper.Audit.Execute(session =>
            {
                var auditLogItemEntityManager = DBContainer.GetManager<IAuditLogEntityManager>(session);
                return auditLogItemEntityManager.Get().ToList();
            });
        }

        #endregion

        #region Get

        /// <summary>
        /// When limited is null, every entry is returned. Otherwise the entity manager's GetLimited
        /// decides which entries and how many.
        /// </summary>
        public static List<AuditLogItem> Get(int? limited)
        {
            return DBSessionHelper.Audit.Execute(session =>
            {
                var auditLogItemEntityManager = DBContainer.GetManager<IAuditLogEntityManager>(session);
                // The entries are materialised before filling, because the fill opens further
                // sessions and mutates the items.
                var auditLogItems = limited.HasValue
                    ? auditLogItemEntityManager.GetLimited(limited.Value).ToList()
                    : auditLogItemEntityManager.Get().ToList();
                var filledItems = FillAuditLogItems(auditLogItems);
                return filledItems;
            });
        }

        /// <summary>
        /// The bounds are passed through unchanged, so whether they are inclusive is decided by the
        /// entity manager.
        /// </summary>
        public static List<AuditLogItem> GetByRange(DateTimeOffset from, DateTimeOffset to)
        {
            return DBSessionHelper.Audit.Execute(session =>
            {
                var auditLogItemEntityManager = DBContainer.GetManager<IAuditLogEntityManager>(session);
                var auditLogItems = auditLogItemEntityManager.GetByRange(from, to).ToList();
                var filledItems = FillAuditLogItems(auditLogItems);
                return filledItems;
            });
        }

        /// <summary>
        /// Fills EditorName on each entry in place and returns the same list. It reads schedule
        /// titles from the main session and user names through the users lookup.
        /// </summary>
        private static List<AuditLogItem> FillAuditLogItems(List<AuditLogItem> auditItems)
        {
            return DBSessionHelper.Main.Execute(mainSession =>
            {
                return DBSessionHelper.Users.Execute(userSession =>
                {
                    var scheduleHierarchyManager = DBContainer.GetManager<IBaseEntityManager<ScheduleHierarchyItemMetadata>>(mainSession);

                    // Every distinct editor id is fetched in one call, whatever the auditor type,
                    // so the loop makes no per-entry user query.
                    var usersDictionary = UsersUnitOfWork.GetUsersShortInfo(auditItems.Where(e => e.EditorId.HasValue).Select(e => e.EditorId.Value).Distinct().ToList());

                    foreach (var item in auditItems)
                    {
                        if (item.AuditorType == AuditorType.User)
                        {
                            if (item.EditorId.HasValue)
                            {
                                var userDescription = usersDictionary.TryGetValue(item.EditorId.Value);
                                // Description is preferred over Title when both are present.
                                item.EditorName = userDescription?.Description ?? userDescription?.Title;
                                continue;
                            }
                        }
                        else if (item.AuditorType == AuditorType.Schedule)
                        {
                            if (item.EditorId.HasValue)
                            {
                                // When the schedule is not found, Title is null and the name
                                // becomes "Schedule " with a trailing space, because string
                                // concatenation treats null as empty.
                                item.EditorName = "Schedule " + scheduleHierarchyManager.Get(item.EditorId.Value)?.Title;
                                continue;
                            }
                        }
                        // Reached for any auditor type other than User or Schedule, and for User
                        // or Schedule entries that have no EditorId.
                        item.EditorName = "Controller";
                    }
                    return auditItems;
                });
            });
        }

        #endregion
        
        #region Insert

        /// <summary>
        /// Opens its own audit session. Use the overload that takes a session to insert within an
        /// existing one.
        /// </summary>
        public static void Insert(List<AuditLogItem> items)
        {
            DBSessionHelper.Audit.Execute(auditSession =>
            {
                Insert(items, auditSession);
            });
        }

        /// <summary>
        /// Resolves each entry's asset text and editor name before storing it. All lookups run
        /// against the main session, while the insert itself goes through the given audit session.
        /// </summary>
        public static void Insert(List<AuditLogItem> items, IDBSession session)
        {
            DBSessionHelper.Main.Execute(mainSession =>
            {
                DBSessionHelper.Users.Execute(userSession =>
                {
                    var manager = DBContainer.GetManager<IAuditLogEntityManager>(session);
                    var flowHierarchyManager = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(mainSession);
                    var envHierarchyManager = DBContainer.GetManager<IEnvironmentHierarchyEntityManager>(mainSession);
                    var dashHierarchyManager = DBContainer.GetManager<IDashboardHierarchyEntityManager>(mainSession);
                    var scheduleHierarchyManager = DBContainer.GetManager<IBaseEntityManager<ScheduleHierarchyItemMetadata>>(mainSession);
                    var scheduleManager = DBContainer.GetManager<IBaseEntityManager<ScheduleInfo>>(mainSession);
                    var reportManager = DBContainer.GetManager<IReportHierarchyEntityManager>(mainSession);
                    var widgetManager = DBContainer.GetManager<IBaseEntityManager<Widget>>(mainSession);

                    // The same dictionary serves both the editor names and the user-asset events,
                    // so it is fetched for every EditorId and for the AssetId of each user event.
                    var usersDictionary = UsersUnitOfWork.GetUsersShortInfo(items.Where(e => e.EditorId.HasValue).Select(e => e.EditorId.Value)
                        .Concat(items.Where(e => e.AssetId.HasValue && (e.AuditEventType == AuditEventType.UserCreate || e.AuditEventType == AuditEventType.UserUpdate
                            || e.AuditEventType == AuditEventType.UserDelete || e.AuditEventType == AuditEventType.UserPasswordReset)).Select(e => e.AssetId.Value))
                        .Distinct().ToList());

                    foreach (var item in items)
                    {
                        // The asset is resolved before the editor name. The continue statements
                        // below skip only the fallback editor name, not this step.
                        FillInsertAuditLogAsset(item, usersDictionary, flowHierarchyManager, envHierarchyManager,
                            dashHierarchyManager, scheduleHierarchyManager, scheduleManager, reportManager, widgetManager);

                        if (item.AuditorType == AuditorType.User)
                        {
                            if (item.EditorId.HasValue)
                            {
                                var userDescription = usersDictionary.TryGetValue(item.EditorId.Value);
                                item.EditorName = userDescription?.Description ?? userDescription?.Title;
                                continue;
                            }
                        }
                        else if (item.AuditorType == AuditorType.Schedule)
                        {
                            if (item.EditorId.HasValue)
                            {
                                // A missing schedule yields "Schedule " with a trailing space, as
                                // on the read path.
                                item.EditorName = "Schedule " + scheduleHierarchyManager.Get(item.EditorId.Value)?.Title;
                                continue;
                            }
                        }
                        // The fallback for non-user, non-schedule auditors and for entries without
                        // an EditorId.
                        item.EditorName = "Controller";
                    }
                    // Entries are stored in the reverse of their list order. For a list [a, b, c],
                    // c is inserted first and a last.
                    manager.Insert(items.AsEnumerable().Reverse().ToList());
                });
            });
        }

        /// <summary>
        /// Wraps a single entry in a list so it follows the same fill and insert path.
        /// </summary>
        public static void Insert(AuditLogItem item, IDBSession session)
        {
            Insert(new List<AuditLogItem>() {item}, session);
        }
        
        private static void FillInsertAuditLogAsset(AuditLogItem item, Dictionary<Guid, Calvanix.Models.Models.Activation.UserShortDescriptionModel> usersDictionary, IFlowTreeHierarchyEntityManager hierarchyManager, 
            IEnvironmentHierarchyEntityManager environmentManager, IDashboardHierarchyEntityManager dashboardManager,
            IBaseEntityManager<ScheduleHierarchyItemMetadata> scheduleHierarchyManager, IBaseEntityManager<ScheduleInfo> scheduleManager,
            IReportHierarchyEntityManager reportManager, IBaseEntityManager<Widget> widgetManager)
        {
            // Any exception raised while resolving the asset is swallowed. Asset then keeps
            // whatever value it had, and the entry is still stored by the caller. This covers a
            // null AssetId, ScheduleFlowId or ScheduleEnvironmentId (.Value throws), a failed
            // lookup, and the default branch below.
            try
            {
                switch (item.AuditEventType)
                {
                    case AuditEventType.FlowCreate:
                    case AuditEventType.FlowUpdateInfo:
                    case AuditEventType.FlowDelete:
                    case AuditEventType.FlowUpdateLayout:
                    case AuditEventType.FlowUpdateStatus:
                    case AuditEventType.FlowSaveFull:
                    case AuditEventType.FlowRename:
                    case AuditEventType.FlowMove:
                    case AuditEventType.FlowCopy:
                    case AuditEventType.FolderCreate:
                    case AuditEventType.FolderRename:
                    case AuditEventType.FolderMove:
                    case AuditEventType.FolderDelete:
                    case AuditEventType.FlowImport:
                    case AuditEventType.FlowExport:
                    case AuditEventType.FlowLock:
                    case AuditEventType.FlowUnlock:
                    case AuditEventType.FlowRestore:
                    case AuditEventType.FlowUpdateTitle:
                        item.Asset = hierarchyManager.GetHierarchyItemPath(item.AssetId.Value);
                        break;

                    case AuditEventType.EnvironmentCreate:
                    case AuditEventType.EnvironmentRename:
                    case AuditEventType.EnvironmentMove:
                    case AuditEventType.EnvironmentCopy:
                    case AuditEventType.EnvironmentFolderCreate:
                    case AuditEventType.EnvironmentFolderRename:
                    case AuditEventType.EnvironmentFolderMove:
                    case AuditEventType.EnvironmentFolderDelete:
                    case AuditEventType.EnvironmentImport:
                    case AuditEventType.EnvironmentExport:
                    case AuditEventType.EnvironmentRestore:
                        item.Asset = environmentManager.GetHierarchyItemPath(item.AssetId.Value);
                        break;
                    case AuditEventType.DashboardCreate:
                    case AuditEventType.DashboardRename:
                    case AuditEventType.DashboardDelete:
                    case AuditEventType.DashboardMove:
                        item.Asset = dashboardManager.GetHierarchyItemPath(item.AssetId.Value);
                        break;
                    case AuditEventType.DashboardMetadatasUpdate:
                    case AuditEventType.DashboardLayoutUpdate:
                        // The metadata and layout events carry the dashboard info id, not the
                        // hierarchy item id, so they resolve through the info lookup.
                        item.Asset = dashboardManager.GetHierarchyItemPathByInfoId(item.AssetId.Value);
                        break;
                    case AuditEventType.FlowUpdateDescription:
                    case AuditEventType.FlowUpdateSettings:
                    case AuditEventType.FlowUpdateParameters:
                    case AuditEventType.FlowPasteClipboard:
                    case AuditEventType.VariableCreate:
                    case AuditEventType.VariableUpdate:
                    case AuditEventType.VariableDelete:
                    case AuditEventType.FlowBlockAdd:
                    case AuditEventType.FlowBlockDelete:
                    case AuditEventType.FlowBlockMove:
                    case AuditEventType.FlowBlockUpdate:
                    case AuditEventType.FlowConnectionAdd:
                    case AuditEventType.FlowConnectionDelete:
                    case AuditEventType.FlowSubFlowAdd:
                    case AuditEventType.FlowSubFlowDelete:
                    case AuditEventType.FlowGroupCreate:
                    case AuditEventType.FlowGroupDelete:
                    case AuditEventType.FlowCutClipboard:
                    case AuditEventType.FlowUndo:
                    case AuditEventType.FlowRedo:
                    case AuditEventType.FlowUpdateTags:
                    case AuditEventType.FlowRun:
                    case AuditEventType.FlowDebug:
                    case AuditEventType.FlowImageUpdate:
                    case AuditEventType.FlowBlockRename:
                    case AuditEventType.FlowBlockEnable:
                    case AuditEventType.FlowBlockDisable:
                    case AuditEventType.FlowBlockComment:
                    case AuditEventType.FlowUpdateVersion:
                    case AuditEventType.FlowRevertVersion:
                    case AuditEventType.FlowUpdateNote:
                    case AuditEventType.FlowCheckIn:
                    case AuditEventType.FlowCheckOut:
                    case AuditEventType.VariableRename:
                    case AuditEventType.VariableMove:
                    case AuditEventType.ParameterCreate:
                    case AuditEventType.ParameterUpdate:
                    case AuditEventType.ParameterDelete:
                    case AuditEventType.FlowUpdateTimeout:
                    case AuditEventType.FlowUpdateCapture:
                        // These flow events carry the flow info id, while the create, rename, move
                        // and similar events above carry the hierarchy item id. Moving an event to
                        // the other list resolves the wrong id.
                        item.Asset = hierarchyManager.GetHierarchyItemPathByInfoId(item.AssetId.Value);
                        break;
                    case AuditEventType.EnvironmentUpdate:
                    case AuditEventType.EnvironmentDelete:
                    case AuditEventType.EnvironmentUpdateSettings:
                    case AuditEventType.EnvironmentUpdateParameters:
                    case AuditEventType.EnvironmentUpdateDescription:
                    case AuditEventType.EnvironmentUpdateInfo:
                    case AuditEventType.EnvironmentUpdateType:
                    case AuditEventType.EnvironmentUpdateCredentials:
                    case AuditEventType.EnvironmentUpdateUrl:
                    case AuditEventType.EnvironmentUpdateBrowser:
                    case AuditEventType.EnvironmentUpdateScreenResolution:
                    case AuditEventType.EnvironmentUpdateTimeout:
                    case AuditEventType.EnvironmentParameterCreate:
                    case AuditEventType.EnvironmentParameterDelete:
                    case AuditEventType.LEAPAgentCreated:
                    case AuditEventType.LEAPAgentDeleted:
                        // Environment content events carry the info id, unlike the structural
                        // environment events above, which carry the hierarchy item id.
                        item.Asset = environmentManager.GetHierarchyItemPathByInfoId(item.AssetId.Value);
                        break;
                    case AuditEventType.ScheduleCreate:
                    case AuditEventType.ScheduleDelete:
                        // Create and delete resolve through the schedule hierarchy entry. Update,
                        // rename and move resolve through the schedule itself, so the two groups
                        // expect different ids in AssetId.
                        item.Asset = scheduleHierarchyManager.Get(item.AssetId.Value)?.Title;
                        break;
                    case AuditEventType.ScheduleUpdate:
                    case AuditEventType.ScheduleRename:
                    case AuditEventType.ScheduleMove:
                        item.Asset = scheduleManager.Get(item.AssetId.Value)?.Title;
                        break;
                    case AuditEventType.ScheduleStart:
                    case AuditEventType.ScheduleStop:
                    case AuditEventType.ScheduleRunNow:
                        // Start, stop and run-now entries describe a flow run on an environment.
                        // Asset takes the flow path and Details takes the environment path, so
                        // both schedule ids must be set rather than AssetId.
                        item.Asset = hierarchyManager.GetHierarchyItemPathByInfoId(item.ScheduleFlowId.Value);
                        item.Details = environmentManager.GetHierarchyItemPathByInfoId(item.ScheduleEnvironmentId.Value);
                        break;
                    case AuditEventType.ReportCreate:
                    case AuditEventType.ReportRename:
                    case AuditEventType.ReportMove:
                        item.Asset = reportManager.GetHierarchyItemPath(item.AssetId.Value);
                        break;
                    case AuditEventType.ReportUpdateInfo:
                    case AuditEventType.ReportDelete:
                    case AuditEventType.ReportUpdateSettings:
                    case AuditEventType.ReportUpdateRecipients:
                        // Report content events use the info id, while create, rename and move use
                        // the hierarchy item id.
                        item.Asset = reportManager.GetHierarchyItemPathByInfoId(item.AssetId.Value);
                        break;
                    case AuditEventType.WidgetCreate:
                    case AuditEventType.WidgetUpdate:
                    case AuditEventType.WidgetDelete:
                    case AuditEventType.WidgetMove:
                        item.Asset = widgetManager.Get(item.AssetId.Value)?.Title;
                        break;
                    case AuditEventType.UserCreate:
                    case AuditEventType.UserUpdate:
                    case AuditEventType.UserDelete:
                    case AuditEventType.UsergroupDelete:
                    case AuditEventType.UserPasswordReset:
                        var userDescription = usersDictionary.TryGetValue(item.AssetId.Value);
                        // A user missing from the dictionary makes this line throw, and the catch
                        // below then leaves Asset unset for that entry.
                        item.Asset = userDescription.Description ?? userDescription.Title;
                        break;
                    // These events have no asset to resolve, and Asset is left as given.
                    case AuditEventType.None:
                    case AuditEventType.License:
                    case AuditEventType.EmailTemplateSave:
                    case AuditEventType.EmailTemplateDelete:
                    case AuditEventType.EmailSettingsUpdate:
                    case AuditEventType.UserSettingUpdate:
                    case AuditEventType.UsergroupCreate:
                    case AuditEventType.UsergroupUpdate:
                    case AuditEventType.UsergroupMembersUpdate:
                    case AuditEventType.SettingsUpdate:
                    case AuditEventType.EnableScheduling:
                    case AuditEventType.IPAccessListUpdate:
                    case AuditEventType.UserAccessListUpdate:
                    case AuditEventType.ServerSettingsUpdate:
                    case AuditEventType.ReportTemplateCreate:
                    case AuditEventType.ReportTemplateDelete:
                    case AuditEventType.UpgradeStart:
                    case AuditEventType.UpgradeComplete:
                    case AuditEventType.UpgradeFromVersion:
                    case AuditEventType.UpgradeToVersion:
                    case AuditEventType.SchedulerStarted:
                    case AuditEventType.SchedulerStopped:
                    case AuditEventType.LEAPAgentRunStart:
                    case AuditEventType.LEAPAgentRunEnd:
                    case AuditEventType.PasswordValidationSettingsUpdated:
                        break;
                    default:
                        // An event type missing from every case list lands here. The catch then
                        // swallows it, so a new event type is stored without an asset until it is
                        // added to one of the lists.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region GetFirstOrDefaultAuditItemByEventType

        /// <summary>
        /// Returns null when no entry of the given type exists, judging by the null check in
        /// GetFirstUpgradeCompleteTimeStamp.
        /// </summary>
        public static AuditLogItem GetFirstOrDefaultAuditItemByEventType(AuditEventType eventType)
        {
            return DBSessionHelper.Audit.Execute(session =>
            {
                var manager = DBContainer.GetManager<IAuditLogEntityManager>(session);
                return manager.GetFirstByEventType(eventType);
            });
        }

        #endregion

        #region GetUpgradeCompleteTimeStamp

        /// <summary>
        /// Returns the ticks of the first UpgradeComplete entry. When none exists, it logs an error
        /// and returns the current UTC time in ticks, so callers always receive a value and cannot
        /// tell a missing entry from a fresh one.
        /// </summary>
        public static long GetFirstUpgradeCompleteTimeStamp()
        {
            return DBSessionHelper.Audit.Execute<long>(session =>
            {
                var manager = DBContainer.GetManager<IAuditLogEntityManager>(session);
                var item = manager.GetFirstByEventType(AuditEventType.UpgradeComplete);
                if (item == null)
                {
                    logger.Error("Could not find AuditEventType.UpgradeComplete in audit DB");
                }
                return item?.Timestamp ?? TimeUtil.NowUtc().Ticks;
            });
        }

        #endregion
    }
}

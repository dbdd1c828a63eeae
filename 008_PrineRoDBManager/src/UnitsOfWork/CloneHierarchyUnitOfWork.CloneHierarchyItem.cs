using PrineRo.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Extensions;
using Calvanix.Common.Helpers;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;
using PrineRo.AutomationStudio.Common.Communication.Messages.RestoreFlow;
using PrineRo.DB.Manager.BusinessEntities.CloneHierarchy;
using PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.Abstractions;
using PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.FlowRevision;
using PrineRo.DB.Manager.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Base.DB;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Audit.Helpers;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Images;
using PrineRo.Entities.Reports;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.Schedules;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Initialization of the "assets' clone" objects by creating db clones
    /// are used same instances in operations copy and revision's restore, because in this cases should be created a clones.
    /// Restore action in addition includes creation of new revision (revision operates with new clone asets)
    /// </summary>
    public static partial class CloneHierarchyUnitOfWork
    {

        #region Get cloner

        /// <summary>
        /// Returns the cloner for a plain copy of one hierarchy item. The new item id and
        /// destination are passed through unchanged.
        /// </summary>
        public static IHierarchyItemClonner GetClonner<T>(
            IMainDBSession session,
            Guid requestId,
            T asset,
            Guid destinationAssetId,
            CopyMode copyMode,
            Guid newHierarchyItemId) where T : IAssetHierarchy, IAssetTypedEntity, new()
        {
            // Dispatch uses the runtime type of the asset, not T. Any hierarchy type without a
            // case here throws NotSupportedException, so a new asset kind needs its own cloner
            // added.
            switch (asset)
            {
                case FlowTreeHierarchyItem flowHierarchy:
                    return new FlowHierarchyItemClonner(
                        session,
                        requestId,
                        flowHierarchy,
                        destinationAssetId,
                        copyMode,
                        newHierarchyItemId);

                case DashboardHierarchyItem dashboardhHierarchy:
                    return new DashboardHierarchyItemClonner(
                        session,
                        requestId,
                        dashboardhHierarchy,
                        destinationAssetId,
                        copyMode,
                        newHierarchyItemId);

                case EnvironmentHierarchy environmentHierarchy:
                    return new EnvironmentHierarchyItemClonner(
                        session,
                        requestId,
                        environmentHierarchy,
                        destinationAssetId,
                        copyMode,
                        newHierarchyItemId);

                case ReportHierarchy reportHierarchy:
                    return new ReportHierarchyItemClonner(
                        session,
                        requestId,
                        reportHierarchy,
                        destinationAssetId,
                        copyMode,
                        newHierarchyItemId);

                case ScheduleHierarchy scheduleHierarchy:
                    return new ScheduleHierarchyItemClonner(
                        session,
                        requestId,
                        scheduleHierarchy,
                        destinationAssetId,
                        copyMode,
                        newHierarchyItemId);

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns the cloner that rebuilds a flow item from a stored revision snapshot. The
        /// current snapshot and version are also passed so the cloner can compare against them.
        /// </summary>
        public static IHierarchyItemClonner GetRevisionClonner<T>(
            IMainDBSession session,
            Guid requestId,
            T asset,
            Guid destinationAssetId,
            RevisionFullInfoSnapshot snapshotToRestore,
            RevisionFullInfoSnapshot snapshotCurrent,
            int version,
            RestoreOptionEnum restoreOption) where T : IAssetHierarchy, IAssetTypedEntity, new()
        {
            // Only flow tree items can have revisions restored. Any other asset type, or a restore
            // option not listed below, falls through to the NotSupportedException.
            if (asset is FlowTreeHierarchyItem hierarchyItem)
            {
                switch (restoreOption)
                {
                    case RestoreOptionEnum.FULL_COPY:
                        return new RevisionFlowItemFullCopyClonner(
                            session,
                            requestId,
                            snapshotToRestore,
                            snapshotCurrent,
                            version,
                            hierarchyItem,
                            destinationAssetId);

                    case RestoreOptionEnum.FULL_RESTORE:
                        return new RevisionFlowItemFullRestoreClonner(
                            session,
                            requestId,
                            snapshotToRestore,
                            snapshotCurrent,
                            version,
                            hierarchyItem,
                            destinationAssetId);

                    case RestoreOptionEnum.PARTIAL:
                        return new RevisionFlowItemPartialClonner(
                            session,
                            requestId,
                            snapshotToRestore,
                            snapshotCurrent,
                            version,
                            hierarchyItem,
                            destinationAssetId);
                }
            }
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// Copies one hierarchy item and its subtree: it renames the root, writes the audit event,
        /// clones sort orders and inserts all cloned records. It returns null when the message type
        /// matches none of the cases.
        /// </summary>
        public static List<SortOrder> CloneHierarchyItem<T>(
            IDBWorkContext context,
            CloneHierarchyItemsMessage<T> message) where T : class, IAssetHierarchy, new()
        {
            // Stays null if the message matches no case, because the switch has no default branch.
            List<SortOrder> clonedHierarchySortOrders = null;

            // The copy suffix is applied to the root item's title before any branch runs. Each
            // insert helper then copies that title onto the matching metadata and info records, so
            // they all carry the renamed title.
            AssetNameHelper.UpdateTitle(context.DBSession, message.HierarchyItem, NameHelper.CopySuffix);

            // Case order matters for subclasses: restore messages must still match the flow tree
            // case, because FillFlowAuditLog relies on that to tell a restore from a copy.
            switch (message)
            {
                case BaseCloneFlowTreeHierarchyItemsMessage treeHierarchyMessage:
                    {
                        var eventType = AuditEventTypeGenerator.GetCreateEventTypeByHierarchy(
                            treeHierarchyMessage.HierarchyItem.Type);
                        clonedHierarchySortOrders =
                            CloneHierarchyItems<FlowTreeHierarchyItem, FlowTreeHierarchyItemSortOrder>(
                                context, treeHierarchyMessage, eventType);
                        InsertCloneFlowTreeHierarchyItems(context, treeHierarchyMessage);
                        break;
                    }

                case CloneDashbordHierarchyItemsMessage dashboardhMessage:
                    {
                        var eventType = dashboardhMessage.HierarchyItem.Type == EnumAssetHierarchyType.Folder
                            ? AuditEventType.DashboardFolderCreated
                            : AuditEventType.DashboardCreated;
                        clonedHierarchySortOrders =
                            CloneHierarchyItems<DashboardHierarchyItem, DashboardHierarchyItemSortOrder>(
                                context, dashboardhMessage, eventType);
                        InsertCloneDashboardHierarchyItems(context, dashboardhMessage);
                        break;
                    }

                case CloneEnvironmentHierarchyItemsMessage environmentMessage:
                    {
                        var eventType =
                            AuditEventTypeGenerator.GetCreateEventTypeByEnvironment(
                                environmentMessage.HierarchyItem.ConnectionType);
                        // Disabled flags must be set before CloneHierarchyItems runs, so the
                        // cloned hierarchy items and agent infos are produced and inserted with
                        // them already applied.
                        UpdateEnvironmentByLicenses(context.DBSession, environmentMessage);
                        clonedHierarchySortOrders =
                            CloneHierarchyItems<EnvironmentHierarchy, EnvironmentHierarchySortOrder>(
                                context, environmentMessage, eventType);
                        InsertCloneEnvironmentHierarchyItems(context, environmentMessage);
                        break;
                    }

                case CloneReportHierarchyItemsMessage reportMessage:
                    {
                        var eventType = reportMessage.HierarchyItem.Type == EnumAssetHierarchyType.Folder
                            ? AuditEventType.ReportFolderCreated
                            : AuditEventType.ReportCreated;
                        clonedHierarchySortOrders =
                            CloneHierarchyItems<ReportHierarchy, ReportHierarchySortOrder>(
                                context, reportMessage, eventType);
                        InsertCloneReportHierarchyItems(context, reportMessage);
                        break;
                    }

                case CloneScheduleHierarchyItemsMessage scheduleMessage:
                    {
                        const AuditEventType eventType = AuditEventType.ScheduleCreated;
                        clonedHierarchySortOrders =
                            CloneHierarchyItems<ScheduleHierarchy, ScheduleHierarchySortOrder>(
                                context, scheduleMessage, eventType);
                        InsertCloneScheduleHierarchyItems(context, scheduleMessage);
                        break;
                    }
            }

            return clonedHierarchySortOrders;
        }

        #region Insert clones

        private static void InsertCloneDashboardHierarchyItems(
            IDBWorkContext context,
            CloneDashbordHierarchyItemsMessage message)
        {
            // First throws InvalidOperationException when no metadata has the root's MetadataId,
            // and nothing is inserted in that case.
            message.Metadatas.First(e => e.Id == message.HierarchyItem.MetadataId).Title =
                message.HierarchyItem.Title;

            // Audit entries are only queued on the context here; they are written together with
            // the rest of the unit of work.
            message.HierarchyItems.Where(it => it.Type == EnumAssetHierarchyType.Folder).ForEach(it =>
                context.AuditLogItems.Add(context.MessageContext.GenerateLogItem(AuditEventType.DashboardFolderCreated, it.Id)));

            message.HierarchyItems.Where(it => it.Type == EnumAssetHierarchyType.Dashboard).ForEach(it =>
                context.AuditLogItems.Add(context.MessageContext.GenerateLogItem(AuditEventType.DashboardCreated, it.Id)));

            // Widgets are inserted after hierarchy items and before metadata and sort orders, and
            // widget sort orders come last because they reference the inserted widgets.
            InsertClones(context, message.HierarchyItems);
            WidgetUnitOfWork.InsertCloned(context, message.Widgets);
            InsertClones(context, message.Metadatas);
            InsertClones(context, message.SortOrders);
            InsertClones(context, message.WidgetSortOrders);
        }

        private static void InsertCloneEnvironmentHierarchyItems(
            IDBWorkContext context,
            CloneEnvironmentHierarchyItemsMessage message)
        {
            // Only a real environment has an info record to rename; a folder has metadata only.
            if (message.HierarchyItem.Type == EnumAssetHierarchyType.Environment)
            {
                var environmentInfo = message.EnvironmentInfos.First(e => e.Id == message.HierarchyItem.MetadataId);
                environmentInfo.Title = message.HierarchyItem.Title;
            }

            message.Metadatas.First(e => e.Id == message.HierarchyItem.MetadataId).Title = message.HierarchyItem.Title;

            // Only folders get an audit entry here, because the event for the root environment is
            // passed to CloneHierarchyItems.
            message.HierarchyItems.Where(it => it.Type == EnumAssetHierarchyType.Folder).ForEach(it =>
                context.AuditLogItems.Add(context.MessageContext.GenerateLogItem(AuditEventType.EnvironmentFolderCreated, it.Id)));

            InsertClones(context, message.HierarchyItems);
            InsertClones(context, message.Metadatas);

            InsertClones(context, message.SortOrders);

            // Environment infos are inserted last, after their hierarchy rows and metadata exist.
            EnvironmentUnitOfWork.InsertCloned(context, message.EnvironmentInfos);
        }

        private static void UpdateEnvironmentByLicenses(IDBSession session,
            CloneEnvironmentHierarchyItemsMessage message)
        {
            var disabledIds = GetDisabledByLicenses(session, message);
            // With no agent environments in the message the list is empty, so the IsDisabled flags
            // of the hierarchy items are left exactly as they came in.
            if (disabledIds.Any())
            {
                // The root item is set separately because it may not be one of the objects in
                // HierarchyItems.
                message.HierarchyItem.IsDisabled = disabledIds.Contains(message.HierarchyItem.Id);
                foreach (var hierarchy in message.HierarchyItems)
                {
                    hierarchy.IsDisabled = disabledIds.Contains(hierarchy.Id);
                }
            }
        }

        private static List<Guid> GetDisabledByLicenses(IDBSession session,
            CloneEnvironmentHierarchyItemsMessage message)
        {
            // Only EnvironmentAgent infos count against licenses; other environment types are
            // never disabled here.
            var agents = message.EnvironmentInfos.OfType<EnvironmentAgent>().ToList();
            if (agents.Any())
            {
                var availableAgentsCount = EnvironmentUnitOfWork.EnabledLicensesAgentsCount(session);
                // Agents are kept in list order and only those past the licensed count get
                // disabled. For example, with 3 agents and 2 licenses the third is disabled; with
                // 0 licenses all are disabled; with 5 licenses none are. The order of
                // EnvironmentInfos therefore decides which copies stay enabled.
                var disabled = agents.Skip(availableAgentsCount).ToList();
                foreach (var env in disabled)
                {
                    env.IsDisabled = true;
                }

                return disabled.Select(e => e.Id).ToList();
            }

            return new List<Guid>();
        }

        private static void InsertCloneReportHierarchyItems(IDBWorkContext context, CloneReportHierarchyItemsMessage message)
        {
            // Only a report has a report info to rename; for folders only the metadata title
            // changes.
            if (message.HierarchyItem.Type == EnumAssetHierarchyType.Report)
            {
                var reportInfo = message.ReportInfos.First(e => e.Id == message.HierarchyItem.MetadataId);
                reportInfo.Title = message.HierarchyItem.Title;
            }

            message.Metadatas.First(e => e.Id == message.HierarchyItem.MetadataId).Title = message.HierarchyItem.Title;
            // Reports insert metadata before hierarchy items, the same order that schedules and
            // flows use.
            InsertClones(context, message.Metadatas);
            InsertClones(context, message.HierarchyItems);
            InsertClones(context, message.SortOrders);
            ReportUnitOfWork.InsertCloned(context, message.ReportInfos);
        }

        private static void InsertCloneScheduleHierarchyItems(IDBWorkContext context, CloneScheduleHierarchyItemsMessage message)
        {
            if (message.HierarchyItem.Type == EnumAssetHierarchyType.Schedule)
            {
                var scheduleInfo = message.ScheduleInfos.First(e => e.Id == message.HierarchyItem.MetadataId);
                scheduleInfo.Title = message.HierarchyItem.Title;

                var scheduleMetadata = message.Metadatas.First(e => e.Id == message.HierarchyItem.MetadataId);
                scheduleMetadata.Title = message.HierarchyItem.Title;
            }

            InsertClones(context, message.Metadatas); /* should be inserted first */
            InsertClones(context, message.HierarchyItems);
            InsertClones(context, message.SortOrders);
            ScheduleUnitOfWork.InsertCloned(context, message.ScheduleInfos);
        }

        #endregion Insert clones

        /// <summary>
        /// Renames the root's metadata and its typed info, then inserts every cloned record. It
        /// finishes by registering revision and audit entries.
        /// </summary>
        private static void InsertCloneFlowTreeHierarchyItems(IDBWorkContext context, BaseCloneFlowTreeHierarchyItemsMessage message)
        {
            var metadata = message.Metadatas.First(e => e.Id == message.HierarchyItem.MetadataId);
            metadata.Title = message.HierarchyItem.Title;

            // Folders and any type not listed here have no info record, so only the metadata title
            // is changed.
            switch (metadata.Type)
            {
                case EnumAssetHierarchyType.Flow:
                    FillMetadata(message.FlowInfos);
                    break;

                case EnumAssetHierarchyType.SubFlow:
                    FillMetadata(message.SubFlowInfos);
                    break;

                case EnumAssetHierarchyType.DataFile:
                    FillMetadata(message.DataFileInfos);
                    break;

                case EnumAssetHierarchyType.DesktopUIElement:
                    FillMetadata(message.DesktopElementInfos);
                    break;

                case EnumAssetHierarchyType.WebUIElement:
                    FillMetadata(message.WebElementInfos);
                    break;

                case EnumAssetHierarchyType.InteractiveImage:
                    FillMetadata(message.InteractiveImageInfos);
                    break;

                case EnumAssetHierarchyType.ImageCollection:
                    FillMetadata(message.ImageCollectionInfos);
                    break;
            }

            var session = context.DBSession;

            // Metadata goes in before hierarchy items, and assets go in before sort orders.
            InsertClones(context, message.Metadatas);
            InsertClones(context, message.HierarchyItems);

            InsertClones(context, message.FlowInfos);
            // Sub flows and flowcharts have their own insert paths instead of the generic manager
            // insert.
            SubFlowUnitOfWork.InsertSubFlows(session, message.SubFlowInfos);
            FlowchartUnitOfWork.Insert(message.Flowcharts, context);

            InsertClones(context, message.DataFileInfos);

            DesktopElementUnitOfWork.InsertDesktopInfoList(context, message.DesktopElementInfos);
            WebElementUnitOfWork.InsertWebInfoList(context, message.WebElementInfos);
            InsertClones(context, message.InteractiveImageInfos);

            CollectionUnitOfWork.InsertCloned<ImageCollectionInfo, ImageCollectionNestingItem>(message.ImageCollectionInfos, context);

            // Sort orders are inserted after every asset they may point at.
            InsertClones(context, message.SortOrders);

            // Revision and audit entries are recorded only after all inserts have been issued, so
            // they refer to rows written in this unit of work.
            FillRevision(context, message);
            FillFlowAuditLog(context, message);

            // This local function captures message, so it always looks up the root item's
            // MetadataId. It throws if the list lacks that record.
            void FillMetadata<T>(List<T> infos) where T : Asset
            {
                var info = infos.First(e => e.Id == message.HierarchyItem.MetadataId);
                info.Title = message.HierarchyItem.Title;
            }
        }

        /// <summary>
        /// Every asset kind is registered as affected, including empty lists, so the revision
        /// reflects everything this copy or restore produced.
        /// </summary>
        private static void FillRevision(IDBWorkContext context, BaseCloneFlowTreeHierarchyItemsMessage message)
        {
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Flow, message.FlowInfos);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.SubFlow, message.SubFlowInfos);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.Flowchart, message.Flowcharts);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.DataFile, message.DataFileInfos);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.DesktopElement, message.DesktopElementInfos);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.WebElement, message.WebElementInfos);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.InteractiveImage, message.InteractiveImageInfos);
            context.RevisionInfo.AddAffected(RevisionHistoryInfoType.ImageCollection, message.ImageCollectionInfos);
        }

        private static void FillFlowAuditLog(IDBWorkContext context, BaseCloneFlowTreeHierarchyItemsMessage message)
        {
            // A restore is told apart from a copy only by the message type. It selects the
            // "WasRestored" events and the "Restored" detail instead of the "Created" events and
            // "Copied".
            var isRestore = message is CloneRevisionItemsMessage;
            var auditLogDetail = isRestore ? "Restored" : "Copied";

            void GenerateLogItem(Guid id, AuditEventType logEvent, string details) =>
                context.AuditLogItems.Add(context.MessageContext.GenerateLogItem(logEvent, id, details));

            void FillFlowAuditItems(IEnumerable<IBaseAsset> assets, AuditEventType restoreEvent,
                AuditEventType createEvent, string details)
            {
                var auditEventType = isRestore ? restoreEvent : createEvent;
                assets.ForEach(it => GenerateLogItem(it.Id, auditEventType, details));
            }

            // Folders always get FolderCreated, even during a restore, because no restore event
            // exists for them here.
            message.HierarchyItems.Where(it => it.Type == EnumAssetHierarchyType.Folder).ForEach(it =>
                GenerateLogItem(it.Id, AuditEventType.FolderCreated, auditLogDetail));

            FillFlowAuditItems(message.FlowInfos, AuditEventType.StandardFlowWasRestored, AuditEventType.StandardFlowCreated, auditLogDetail);
            FillFlowAuditItems(message.SubFlowInfos, AuditEventType.SubFlowWasRestored, AuditEventType.SubFlowCreated, auditLogDetail);
            FillFlowAuditItems(message.DataFileInfos, AuditEventType.DataFileWasRestored, AuditEventType.DataFileCreated, auditLogDetail);
            FillFlowAuditItems(message.DesktopElementInfos, AuditEventType.DesktopElementWasRestored, AuditEventType.DesktopElementCreated, auditLogDetail);
            FillFlowAuditItems(message.WebElementInfos, AuditEventType.WebElementWasRestored, AuditEventType.WebElementCreated, auditLogDetail);
            FillFlowAuditItems(message.InteractiveImageInfos, AuditEventType.InteractiveImageWasRestored, AuditEventType.InteractiveImageCreated, auditLogDetail);
            FillFlowAuditItems(message.ImageCollectionInfos, AuditEventType.ImageCollectionWasRestored, AuditEventType.ImageCollectionCreated, auditLogDetail);
        }

        /// <summary>
        /// Generic insert through the entity manager registered for T in the session's container.
        /// </summary>
        private static void InsertClones<T>(IDBWorkContext context, List<T> list) where T : IBaseAsset, new() =>
            DBContainer.GetManager<IBaseEntityManager<T>>(context.DBSession).Insert(list);
    }
}

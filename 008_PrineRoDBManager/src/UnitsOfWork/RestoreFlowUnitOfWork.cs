using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Extensions;
using PrineRo.AutomationStudio.Common.Communication.Messages.RestoreFlow;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.Audit.Enums;
using PrineRo.Entities.Collection;
using PrineRo.Entities.Cases;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Images;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Restores every asset carried by a RestoreFlowWriteMessage inside one IDBWorkContext, so all
    /// writes share the same session, revision info and audit log.
    /// </summary>
    public static class RestoreFlowUnitOfWork
    {
        public static void Restore(IDBWorkContext context, RestoreFlowWriteMessage message, string comment)
        {
            IDBSession session = context.DBSession;
            // Metadatas are restored here but get neither a revision entry nor an audit log entry
            // below.
            Restore(context, message.Metadatas);
            Restore(context, message.FlowInfos);
            Restore(context, message.DesktopElementInfos);
            Restore(context, message.WebElementInfos);

            foreach (SubFlowInfo subFlow in message.SubFlowInfos)
            {
                SubFlowUnitOfWork.Restore(context, subFlow);
            }

            foreach (Flowchart flowchart in message.Flowcharts)
            {
                FlowchartUnitOfWork.Restore(flowchart, context);
            }

            Restore(context, message.DataFileInfos);
            Restore(context, message.InteractiveImageInfos);
            Restore(context, message.ImageCollectionInfos);
            // Hierarchy rows are inserted only after every asset has been restored, and their sort
            // orders only after the hierarchy rows exist.
            AddHierarchies(session, message.HierarchyItems);
            // Each restored hierarchy item gets a sort-order row keyed by its own Id, with its
            // PreviousSiblingId as the link to the sibling it follows.
            AddSortOrders(session, message.HierarchyItems.Select(x => new FlowTreeHierarchyItemSortOrder
            {
                Id = x.Id,
                PreviousSiblingId = x.PreviousSiblingId
            }).ToList());
            // Revision and audit entries are recorded last, after every write above has been
            // issued.
            FillRevision(context, message);
            FillFlowAuditLog(context, message, comment);

            var flowTreeHierarchyItemEntityManager = DBContainer.GetManager<IBaseEntityManager<FlowTreeHierarchyItem>>(session);
            // Replaces the message's item with the stored one, so the caller receives the restored
            // tree item as it is stored rather than the copy that was sent.
            message.OriginalHierarchyItem = flowTreeHierarchyItemEntityManager.Get(message.OriginalHierarchyItem.Id);
        }

        /// <summary>
        /// Restores each asset through UnitOfWorkFactory.Update, so the row is rewritten and not
        /// inserted; an empty list does nothing.
        /// </summary>
        private static void Restore<T>(IDBWorkContext context, List<T> list) where T : BaseAsset, IBaseAsset, new()
        {
            foreach (T item in list)
            {
                UnitOfWorkFactory.Update(item, context);
            }
        }

        private static void FillRevision(IDBWorkContext context, RestoreFlowWriteMessage message)
        {
            Helper(RevisionHistoryInfoType.Flow, message.FlowInfos);
            Helper(RevisionHistoryInfoType.SubFlow, message.SubFlowInfos);
            Helper(RevisionHistoryInfoType.Flowchart, message.Flowcharts);
            Helper(RevisionHistoryInfoType.DataFileData, message.DataFileInfos);
            Helper(RevisionHistoryInfoType.DesktopElement, message.DesktopElementInfos);
            Helper(RevisionHistoryInfoType.WebElement, message.WebElementInfos);
            Helper(RevisionHistoryInfoType.InteractiveImage, message.InteractiveImageInfos);
            Helper(RevisionHistoryInfoType.ImageCollection, message.ImageCollectionInfos);

            // Empty or null lists are skipped, so no asset type is marked as affected when the
            // message carries none of it.
            void Helper<TAsset>(RevisionHistoryInfoType type, List<TAsset> assets) where TAsset : IBaseAsset
            {
                if(assets != null && assets.Count > 0)
                context.RevisionInfo.AddAffected<TAsset>(type, assets);
            }
        }

        private static void FillFlowAuditLog(IDBWorkContext context, RestoreFlowWriteMessage message, string comment)
        {
            // Only hierarchy items of type Flow get a RestoreFlow entry; folders and other tree
            // items restored with them are not logged here.
            message
               .HierarchyItems
               .Where(it => it.Type == EnumAssetHierarchyType.Flow)
               .ForEach(it => context.GenerateLogItem(AuditEventType.RestoreFlow, it.Id, comment));

            // Each remaining asset list gets one audit entry per item, all sharing the same
            // comment.
            message
               .FlowInfos
               .ForEach(it => context.GenerateLogItem(AuditEventType.RestoreFlowFlow, it.Id, comment));

            message
               .SubFlowInfos
               .ForEach(it => context.GenerateLogItem(AuditEventType.RestoreSubFlowFlow, it.Id, comment));

            message
               .DataFileInfos
               .ForEach(it => context.GenerateLogItem(AuditEventType.RestoreFlowDataFile, it.Id, comment));

            message
               .DesktopElementInfos
               .ForEach(it => context.GenerateLogItem(AuditEventType.RestoreFlowDesktopElement, it.Id, comment));

            message
               .WebElementInfos
               .ForEach(it => context.GenerateLogItem(AuditEventType.RestoreFlowWebElement, it.Id, comment));

            message
               .InteractiveImageInfos
               .ForEach(it => context.GenerateLogItem(AuditEventType.RestoreFlowInteractiveImage, it.Id, comment));

            message
               .ImageCollectionInfos
               .ForEach(it => context.GenerateLogItem(AuditEventType.RestoreFlowImageCollection, it.Id, comment));
        }

        /// <summary>
        /// Always inserts, so a hierarchy item whose Id is already stored is not updated by this
        /// step.
        /// </summary>
        private static void AddHierarchies(IDBSession session, List<FlowTreeHierarchyItem> list)
        {
            var manager = DBContainer.GetManager<FlowTreeHierarchyEntityManager>(session);

            foreach (var item in list)
            {
                manager.Insert(item);
            }
        }

        private static void AddSortOrders(IDBSession session, List<FlowTreeHierarchyItemSortOrder> list)
        {
            var manager = DBContainer.GetManager<IBaseEntityManager<FlowTreeHierarchyItemSortOrder>>(session);

            foreach (FlowTreeHierarchyItemSortOrder sortOrder in list)
            {
                manager.Insert(sortOrder);
            }
        }
    }
}

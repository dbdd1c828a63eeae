using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Helpers;
using PrineRo.Entities.Images;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.RevisionHistory.Abstraction;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{
    public static class RevisionHistorySnapshotUnitOfWork
    {
        /// <summary>
        /// Builds a snapshot for a preview flow without touching the database; only the given flow
        /// and flowchart are included.
        /// </summary>
        public static RevisionInfoSnapshot Get(Guid? userId, FlowInfo previewFlow, Flowchart previewFlowchart, long timestamp, ISaveInfo saveInfo = null)
        {
            var result = new RevisionInfoSnapshot()
            {
                FlowInfos = new List<FlowInfo>()
                {
                    previewFlow
                },
                Flowcharts = new List<Flowchart>()
                {
                    previewFlowchart
                },
                RevisionInfo = new RevisionInfo()
                {
                    TimeStamp = timestamp,
                    UserId = userId,
                    Comment = saveInfo?.Comment
                }
            };

            return result;
        }

        public static RevisionInfoSnapshot Get<T>(IDBSession session, IRevisionHistoryInfo revisionInfo, Guid? userId, ISaveInfo saveInfo, string assetTitle, RevisionHistoryOperationType? operationType = null, CreateRevisionSnapshotMode mode = CreateRevisionSnapshotMode.Default)
        {
            // An info with nothing recorded yields null rather than an empty snapshot, so callers
            // must handle null.
            if (!revisionInfo.Any())
            {
                return null;
            }

            var result = new RevisionInfoSnapshot()
            {
                DataFileInfo = GetDatafileSnapshot(session, revisionInfo),
                WebElementInfo = GetWebElementsSnapshot(session, revisionInfo),
                DesktopElementInfo = GetDesktopElementsSnapshot(session, revisionInfo),
                ImageCollectionInfo = GetImageCollectionsSnapshot(session, revisionInfo)
            };
            // Runs after the image collections are loaded because it reads their items; swapping
            // the order would drop images that are referenced only through a collection.
            result.ImageInfo = GetImagesSnapshot(session, revisionInfo, result);

            // Loads the changed flowcharts plus only their direct ancestors (ancestors are skipped
            // in Restore mode); the flows and subflows owning these are treated as the snapshot's
            // own.
            var firstLevelAncestorFlowcharts = GetFlowchartsSnapshot(session, revisionInfo, mode != CreateRevisionSnapshotMode.Restore, true);
            result.FlowInfos = GetFlowsSnapshot(session, revisionInfo, firstLevelAncestorFlowcharts.Where(e => e.Type == FlowchartType.Task).Select(e => e.Id).ToList(), mode);
            result.SubflowInfos = GetSubFlowsSnapshot(session, revisionInfo, firstLevelAncestorFlowcharts.Where(e => e.Type == FlowchartType.Subflow).Select(e => e.Id).ToList(), mode);
            // Has to follow both flow lookups, since the full flowcharts are taken from the
            // FlowchartId of every collected flow and subflow.
            result.Flowcharts = GetFullFlowchartsSnapshot(session, result);
            // Second pass without the first-level limit, so it can reach ancestors beyond the
            // direct ones; anything already in the first-level set is filtered out below, leaving
            // only referenced flowcharts.
            var allFlowcharts = GetFlowchartsSnapshot(session, revisionInfo, mode != CreateRevisionSnapshotMode.Restore);
            // Matches on Id, so a flowchart loaded by both passes is never kept as both owned and
            // referenced.
            var referencedFlowcharts = allFlowcharts.Where(_ => !firstLevelAncestorFlowcharts.Exists(__ => __.Id == _.Id)).ToArray();
            result.ReferencedFlowcharts = referencedFlowcharts.ToList();
            // Only subflow flowcharts are resolved here; referenced task flowcharts are kept as
            // flowcharts without their flow infos.
            result.ReferencedSubflowInfos = GetSubFlowsSnapshot(session, revisionInfo, referencedFlowcharts.Where(e => e.Type == FlowchartType.Subflow).Select(e => e.Id).ToList(), CreateRevisionSnapshotMode.Import);

            result.RevisionInfo = new RevisionInfo()
            {
                TimeStamp = revisionInfo.TimeStamp,
                UserId = userId,
                Comment = saveInfo?.Comment ?? RevisionCommentGenerator.GetAssetComment<T>(operationType, assetTitle),
            };

            return result;
        }

        /// <summary>
        /// Convenience overload that derives the title from the asset for the given operation, then
        /// uses the default snapshot mode.
        /// </summary>
        public static RevisionInfoSnapshot Get<T>(IDBSession session, IRevisionHistoryInfo revisionInfo, Guid? userId, ISaveInfo saveInfo, IBaseAsset asset, RevisionHistoryOperationType operationType)
        {
            var assetTitle = asset.GetAssetTitle(operationType);
            var result = Get<T>(session, revisionInfo, userId, saveInfo, assetTitle, operationType);

            return result;
        }

        private static List<Flowchart> GetFullFlowchartsSnapshot(IDBSession session, RevisionInfoSnapshot snapshot)
        {
            var flowchartIds = snapshot.FlowInfos.Select(e => e.FlowchartId).Concat(snapshot.SubflowInfos.Select(e => e.FlowchartId)).ToList();
            var result = FlowchartUnitOfWork.Get(session, flowchartIds);
            return result;
        }

        private static List<FlowInfo> GetFlowsSnapshot(IDBSession session, IRevisionHistoryInfo revisionInfo, List<Guid> flowchartIds, CreateRevisionSnapshotMode mode)
        {
            var manager = DBContainer.GetManager<IFlowInfoEntityManager>(session);
            var flowIds = manager.GetByFlowchartId(flowchartIds).Select(e => e.Id).ToList();
            // In Import mode only flows found through the flowcharts are taken; otherwise the task
            // ids recorded in the revision are added too.
            if (mode != CreateRevisionSnapshotMode.Import)
            {
                // Union drops duplicates, so a flow both recorded and found through its flowchart
                // is loaded once.
                flowIds = flowIds.Union(revisionInfo.Get(RevisionHistoryInfoType.TaskInfo)).ToList();
            }

            // Returns early so the manager is never queried with an empty id list.
            if (flowIds.Any() == false)
            {
                return new List<FlowInfo>();
            }

            var result = manager.Get(flowIds).ToList();

            return result;
        }

        private static List<SubFlowInfo> GetSubFlowsSnapshot(IDBSession session, IRevisionHistoryInfo revisionInfo, List<Guid> flowchartIds, CreateRevisionSnapshotMode mode)
        {
            var manager = DBContainer.GetManager<ISubflowEntityEntityManager>(session);
            var subFlowIds = manager.GetByFlowchartId(flowchartIds).Select(e => e.Id).ToList();
            // Same rule as for flows: Import mode ignores the subflow ids recorded in the
            // revision.
            if (mode != CreateRevisionSnapshotMode.Import)
            {
                subFlowIds = subFlowIds.Union(revisionInfo.Get(RevisionHistoryInfoType.SubflowInfo)).ToList();
            }

            if (subFlowIds.Any() == false)
            {
                return new List<SubFlowInfo>();
            }

            var result = SubFlowUnitOfWork.GetWithProperty(subFlowIds, session);

            return result;
        }

        private static List<Flowchart> GetFlowchartsSnapshot(IDBSession session, IRevisionHistoryInfo revisionInfo, bool isLoadAncestors, bool onlyFirstLevelAncestors = false)
        {
            // The list returned here is extended in place below when ancestors are loaded.
            var allFlowchartIds = revisionInfo.Get(RevisionHistoryInfoType.FlowchartInfo);

            if (isLoadAncestors)
            {
                // onlyFirstLevelAncestors limits the walk to direct ancestors; false lets it go
                // further up.
                var flowchartIdAncestors = RevisionHistoryCollectInfoUnitOfWork.GetAncestorFlowchartIdsInfoForSubFlow(session, allFlowchartIds, onlyFirstLevelAncestors);
                allFlowchartIds.AddRange(flowchartIdAncestors);
            }

            var manager = DBContainer.GetManager<IFlowchartEntityManager>(session);
            var result = manager.Get(allFlowchartIds).ToList();

            return result;
        }

        private static List<InteractiveImageInfo> GetImagesSnapshot(IDBSession session, IRevisionHistoryInfo revisionInfo, RevisionInfoSnapshot snapshot)
        {
            // Collections with null Items are skipped; each item contributes its MetadataId as an
            // image id.
            var imageIds = snapshot.ImageCollectionInfo
                .Where(e => e.Items != null)
                .SelectMany(e => e.Items.Select(__ => __.MetadataId))
                .ToList();

            // Union removes images that appear both in a collection and in the revision record.
            imageIds = imageIds.Union(revisionInfo.Get(RevisionHistoryInfoType.ImageInfo)).ToList();

            var result = DBContainer.GetManager<IBaseEntityManager<InteractiveImageInfo>>(session).Get(imageIds).ToList();

            return result;
        }

        private static List<ImageCollectionInfo> GetImageCollectionsSnapshot(IDBSession session, IRevisionHistoryInfo revisionInfo)
        {
            var collectionIds = revisionInfo.Get(RevisionHistoryInfoType.ImageCollectionInfo);
            var collectionInfos = CollectionUnitOfWork.Get<ImageCollectionInfo, ImageCollectionNestingItem>(session, collectionIds);
            return collectionInfos.ToList();
        }

        private static List<DesktopElementInfo> GetDesktopElementsSnapshot(IDBSession session, IRevisionHistoryInfo revisionInfo)
        {
            var desktopIds = revisionInfo.Get(RevisionHistoryInfoType.DesktopElementInfo);
            return DesktopElementUnitOfWork.GetExtended(session, desktopIds);
        }

        private static List<WebElementInfo> GetWebElementsSnapshot(IDBSession session, IRevisionHistoryInfo revisionInfo)
        {
            var webIds = revisionInfo.Get(RevisionHistoryInfoType.WebElementInfo);
            return WebElementUnitOfWork.GetExtended(session, webIds);
        }

        private static List<DataFileInfo> GetDatafileSnapshot(IDBSession session, IRevisionHistoryInfo revisionInfo)
        {
            var datafileInfoIds = revisionInfo.Get(RevisionHistoryInfoType.DataFilesInfo);
            var result = DBContainer.GetManager<IBaseEntityManager<DataFileInfo>>(session).Get(datafileInfoIds).ToList();
            return result;
        }
    }
}

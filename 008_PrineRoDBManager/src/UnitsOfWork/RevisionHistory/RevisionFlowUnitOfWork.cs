using PrineRo.Common.Extensions;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.LValues;
using PrineRo.Entities.RevisionHistory;
using PrineRo.Entities.RevisionHistory.Abstraction;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{
    public static class RevisionFlowUnitOfWork
    {
        private static readonly Type desktopElementInfo = typeof(DesktopElementInfo);
        private static readonly Type webElementInfo = typeof(WebElementInfo);
        private static readonly Type flowInfo = typeof(FlowInfo);
        private static readonly Type subFlowInfo = typeof(SubFlowInfo);

        /// <summary>
        /// Dispatches by the asset type to the matching restore path. Any type other than flow,
        /// sub-flow, desktop element or web element throws NotImplementedException.
        /// </summary>
        public static RevisionInfoSnapshot TryCreateRevisionForElement<T>(IDBSession session, Guid assetId, long timestamp, Guid? userId = null)
            where T : IBaseAsset
        {
            if (typeof(T) == flowInfo)
            {
                return TryCreateRevisionForFlow(session, new List<Guid> { assetId }, timestamp, userId);
            }
            else if (typeof(T) == subFlowInfo)
            {
                return TryCreateRevisionForSubFlow(session, new List<Guid> { assetId }, timestamp, userId);
            }
            else if (typeof(T) == desktopElementInfo)
            {
                return TryCreateRevisionForDesktopElement(session, new List<Guid> { assetId }, timestamp, userId);
            }
            else if (typeof(T) == webElementInfo)
            {
                return TryCreateRevisionForWebElement(session, new List<Guid> { assetId }, timestamp, userId);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public static RevisionInfoSnapshot TryCreateRevisionForDesktopElement(IDBSession session, List<Guid> flowIds, long timestamp, Guid? userId)
        {
            return TryCreateRevisionForElement<DesktopElementInfo, DesktopElementRevision>(session, flowIds, timestamp, userId, RevisionHistoryInfoType.Desktop);
        }

        public static RevisionInfoSnapshot TryCreateRevisionForWebElement(IDBSession session, List<Guid> flowIds, long timestamp, Guid? userId)
        {
            return TryCreateRevisionForElement<WebElementInfo, WebElementRevision>(session, flowIds, timestamp, userId, RevisionHistoryInfoType.Web);
        }

        public static RevisionInfoSnapshot TryCreateRevisionForElement<TAsset, TAssetRevision>(IDBSession session, List<Guid> elementIds, long timestamp, Guid? userId, RevisionHistoryInfoType revisionType)
            where TAsset : IBaseAsset, new()
            where TAssetRevision : PrineRo.Entities.RevisionHistory.RevisionHistoryEntity, new()
        {
            // The timestamp argument is not used on this path. An element counts as affected only
            // when it has no stored history at all.
            var revisionHistory = new RevisionHistoryInfo()
            {
                TimeStamp = AuditLogItemsUnitOfWork.GetFirstUpgradeCompleteTimeStamp()
            };

            // The outer session is used for the history lookups, while the snapshot itself is
            // built in a separate main session.
            CheckAssetsRevision<TAssetRevision>(session, revisionHistory, elementIds, revisionType);

            return DBSessionHelper.Main.Execute(mainSession =>
            {
                return RevisionHistorySnapshotUnitOfWork.Get<TAsset>(mainSession, revisionHistory, userId, new SaveInfo()
                {
                    Comment = "Restored"
                }, "Restored", RevisionHistoryOperationType.Restored, CreateRevisionSnapshotMode.Default);
            });
        }

        public static RevisionInfoSnapshot TryCreateRevisionForFlow(IDBSession session, List<Guid> flowIds, long timestamp, Guid? userId, CreateRevisionSnapshotMode revisionMode = CreateRevisionSnapshotMode.Default)
        {
            return TryCreateRevisionForFlowBased<FlowInfo, FlowInfoRevision>(session, flowIds, timestamp, userId, RevisionHistoryInfoType.Flow, revisionMode);
        }

        public static RevisionInfoSnapshot TryCreateRevisionForSubFlow(IDBSession session, List<Guid> flowIds, long timestamp, Guid? userId)
        {
            return TryCreateRevisionForFlowBased<SubFlowInfo, SubFlowRevision>(session, flowIds, timestamp, userId, RevisionHistoryInfoType.SubFlow, CreateRevisionSnapshotMode.Default);
        }

        private static RevisionInfoSnapshot TryCreateRevisionForFlowBased<TAsset, TAssetRevision>(IDBSession session, List<Guid> flowIds, long timestamp, Guid? userId, RevisionHistoryInfoType revisionType, CreateRevisionSnapshotMode revisionMode = CreateRevisionSnapshotMode.Default)
            where TAsset : IFlowchartHandler, new()
            where TAssetRevision : BaseFlowRevision, new()
        {
            // All loading and the final snapshot run inside one main-session call. The history
            // lookups still go through the session passed in.
            return DBSessionHelper.Main.Execute(mainSession =>
            {
                var flows = DBContainer.GetManager<IBaseEntityManager<TAsset>>(mainSession).Get(flowIds).ToArray();

                // The revision's timestamp is the first upgrade-complete time, not the requested
                // timestamp. The requested timestamp is used only to look up stored revisions.
                var revision = new RevisionHistoryInfo()
                {
                    TimeStamp = AuditLogItemsUnitOfWork.GetFirstUpgradeCompleteTimeStamp()
                };

                var flowcharts = FlowchartUnitOfWork.Get<Flowchart>(flows.Select(e => e.FlowchartId).ToList());
                // If none of the requested flows yields a flowchart, nothing can be restored, so
                // the whole operation fails instead of saving an empty snapshot.
                if (!flowcharts.Any())
                {
                    throw new ApplicationException("Could not create revision");
                }

                // The flows, their flowcharts, their nested sub-flows and those sub-flows'
                // flowcharts are checked against the requested timestamp. The assets they
                // reference are checked only for having any history.
                CheckAssetsRevisionWithTimeStamp<TAssetRevision>(session, revision, flows.Select(e => e.Id).ToList(), timestamp, revisionType);

                CheckAssetsRevisionWithTimeStamp<FlowchartRevision>(session, revision, flowcharts.Select(e => e.Id).ToList(), timestamp, RevisionHistoryInfoType.Flowchart);

                // Item1 holds the nested sub-flows and Item2 maps the flowcharts found under them.
                // Both are used below, so the top-level flowcharts must already be loaded here.
                var innerSubFlowAndFlowcharts = FlowchartUnitOfWork.GetInnerSubflowAndFlowcharts(mainSession, flowcharts);

                CheckAssetsRevisionWithTimeStamp<SubFlowRevision>(session, revision, innerSubFlowAndFlowcharts.Item1.Select(e => e.Id).ToList(), timestamp, RevisionHistoryInfoType.SubFlow);
                CheckAssetsRevisionWithTimeStamp<FlowchartRevision>(session, revision, innerSubFlowAndFlowcharts.Item1.Select(e => e.FlowchartId).ToList(), timestamp, RevisionHistoryInfoType.Flowchart);

                // Usages are gathered from the nested flowcharts and the top-level ones together.
                // An asset referenced from both places is kept once by the Distinct calls below.
                var allCharts = new List<Flowchart>(innerSubFlowAndFlowcharts.Item2.Values);
                allCharts.AddRange(flowcharts);

                var usages = GetUsegeItems(allCharts);

                var imageCollections = usages.OfType<LCollectionEntity>().Select(e => e.Value).Distinct().ToList();
                var interactiveImages = usages.OfType<LImageEntity>().Select(e => e.Value).Distinct().ToList();
                var webElements = usages.OfType<LWebElementEntity>().Select(e => e.Value).Distinct().ToList();
                var desktopElements = usages.OfType<LDesktopElementEntity>().Select(e => e.Value).Distinct().ToList();
                var files = usages.OfType<LFileEntity>().Select(e => e.Value).Distinct().ToList();

                CheckAssetsRevision<ImageCollectionRevision>(session, revision, imageCollections, RevisionHistoryInfoType.Collection);
                CheckAssetsRevision<InteractiveImageRevision>(session, revision, interactiveImages, RevisionHistoryInfoType.InteractiveImage);
                CheckAssetsRevision<WebElementRevision>(session, revision, webElements, RevisionHistoryInfoType.Web);
                CheckAssetsRevision<DesktopElementRevision>(session, revision, desktopElements, RevisionHistoryInfoType.Desktop);
                CheckAssetsRevision<DataFileRevision>(session, revision, files, RevisionHistoryInfoType.DataFile);

                // The snapshot is tagged as a restore with the comment "Restored", and it carries
                // every affected asset recorded above.
                return RevisionHistorySnapshotUnitOfWork.Get<TAsset>(mainSession, revision, userId, new SaveInfo()
                {
                    Comment = "Restored"
                }, "Restored", RevisionHistoryOperationType.Restored, revisionMode);
            });
        }

        private static List<LInfoValueEntity> GetUsegeItems(List<Flowchart> flowcharts)
        {
            // Flowcharts with null FlowProperties are skipped. Only property values that are
            // LInfoValueEntity are returned, and callers sort them by their concrete L-type.
            return flowcharts.Where(e => e.FlowProperties != null).SelectMany(e => e.FlowProperties).Select(e => e.Value).OfType<LInfoValueEntity>().ToList();
        }

        /// <summary>
        /// Records as affected every id with no stored history at all, whatever its time. Empty
        /// input returns at once without a query; duplicates are reported once, because Except
        /// yields distinct values.
        /// </summary>
        private static void CheckAssetsRevision<T>(IDBSession session, RevisionHistoryInfo revision, List<Guid> assetIds, RevisionHistoryInfoType revisionType)
            where T : RevisionHistoryEntity, new()
        {
            if (!assetIds.Any())
            {
                return;
            }

            var foundedIds = DBContainer.GetManager<IRevisionHistoryDBEntityManager<T>>(session).GetFoundedEntityIds(assetIds);

            assetIds.Except(foundedIds).ForEach(it => revision.AddAffected(revisionType, it));
        }

        /// <summary>
        /// Records as affected every id with no revision entity at the given timestamp. Returns
        /// early on an empty list, so the manager is never queried with no ids; duplicate ids in
        /// the input are reported once, because Except yields distinct values.
        /// </summary>
        private static void CheckAssetsRevisionWithTimeStamp<T>(IDBSession session, RevisionHistoryInfo revision, List<Guid> assetIds, long timestamp, RevisionHistoryInfoType revisionType)
            where T : RevisionHistoryEntity, new()
        {
            if (!assetIds.Any())
            {
                return;
            }

            var revisions = DBContainer.GetManager<IRevisionHistoryDBEntityManager<T>>(session).GetRevisionEntity(assetIds, timestamp, false);

            assetIds.Except(revisions.Select(e => e.EntityId)).ForEach(it => revision.AddAffected(revisionType, it));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;
using PrineRo.AutomationStudio.Common.Communication.Messages.RestoreFlow;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork.RevisionHistory;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Images;
using PrineRo.Entities.LValues;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.FlowRevision
{
    /// <summary>
    /// Rebuilds a flow's child items from a saved revision and sends the snapshot's assets, minus
    /// those whose version is unchanged, together with the flowcharts that reference them.
    /// </summary>
    internal abstract class BaseRevisionFlowItemClonner : FlowHierarchyItemClonner
    {
        /// <summary>
        /// Keyed by the id of an affected flowchart outside the restored set; each value lists
        /// every restored asset that touches that flowchart, one entry per match.
        /// </summary>
        private readonly Dictionary<Guid,List<Asset>> affectedFlowChartsInfo = new Dictionary<Guid, List<Asset>>();
        protected readonly PrineRo.Entities.RevisionHistory.RevisionInfoSnapshot _snapshot;
        private readonly int version;
        protected readonly RevisionFullInfoSnapshot snapshotToRestoreFullInfo;
        private readonly RevisionFullInfoSnapshot snapshotCurrentFullInfo;

        protected BaseRevisionFlowItemClonner(IMainDBSession session, Guid requestId, RevisionFullInfoSnapshot snapshotToRestore, RevisionFullInfoSnapshot snapshotCurrent, int version, FlowTreeHierarchyItem asset, Guid destinationAssetId) :
            base(session, requestId, asset, destinationAssetId, CopyMode.DeepCopyWithoutChildren, Guid.NewGuid())
        {
            snapshotCurrentFullInfo = snapshotCurrent;
            snapshotToRestoreFullInfo = snapshotToRestore;
            // Every list collected later comes from the revision being restored, never from the
            // current one.
            _snapshot = snapshotToRestore.GetRestorRevision();
            this.version = version;
        }

        protected override void CollectInfos()
        {

            flowcharts = _snapshot.Flowcharts.ToList();
            flows = _snapshot.FlowInfos.ToList();
            subFlowInfos = _snapshot.SubflowInfos.ToList();
            webElementInfos = _snapshot.WebElementInfo.ToList();
            desktopElementInfos = _snapshot.DesktopElementInfo.ToList();
            dataFileInfos = _snapshot.DataFileInfo.ToList();
            imageInfos = _snapshot.ImageInfo.ToList();
            imageCollectionInfos = _snapshot.ImageCollectionInfo.ToList();
        }

        protected override ICloneHierarchyItem CreatCloneInfo()
        {
            return GetCloneHierarchyItemMessage<CloneRevisionItemsMessage>();
        }
        /// <summary>
        /// The filters must run before CollectAffected, so only assets that are actually restored
        /// can mark flowcharts as affected.
        /// </summary>
        protected override IBaseMessage CreateRestoreInfo()
        {
            FilterWebElements();
            FilterDesktopElements();
            FilterImageCollection();
            FilterSubFlows();

            CollectAffected();

            return BuildRestoreInfo();
        }

        protected override void CollectItems()
        {
            base.CollectItems();
            // The root item is the flow itself, which already exists, so only its children stay in
            // the message; it is matched by MetadataId.
            var root = hierarchyItems.FirstOrDefault(e => e.MetadataId == (hierarchyItem.MetadataId));
            hierarchyItems.Remove(root);
        }

        protected virtual void FilterSubFlows()
        {
            FilterNotChanged<SubFlowInfo, PrineRo.Entities.RevisionHistory.SubFlowRevision>(subFlowInfos, e => e.SubflowInfos.Select(__ => __.Element).ToList());
        }

        private void FilterImageCollection()
        {
            FilterNotChanged<ImageCollectionInfo, PrineRo.Entities.RevisionHistory.ImageCollectionRevision>(imageCollectionInfos, e => e.ImageCollectionInfo.Select(__ => __.Element).ToList());
        }

        private void FilterDesktopElements()
        {
            FilterNotChanged<DesktopElementInfo, PrineRo.Entities.RevisionHistory.DesktopElementRevision>(desktopElementInfos,
               e => e.DesktopElementInfo.Select(__ => __.Element).ToList());
        }

        private void FilterWebElements()
        {
            FilterNotChanged<WebElementInfo, PrineRo.Entities.RevisionHistory.WebElementRevision>(webElementInfos, e => e.WebElementInfo.Select(__ => __.Element).ToList());
        }

        protected void CollectAffected()
        {
            CollectAffected<WebElementInfo, LWebElementEntity>(webElementInfos, new List<LWebElementEntity>());
            CollectAffected<DesktopElementInfo, LDesktopElementEntity>(desktopElementInfos, new List<LDesktopElementEntity>());
            CollectAffected<ImageCollectionInfo, LImageCollectionEntity>(imageCollectionInfos, new List<LImageCollectionEntity>());
            CollectAffected(subFlowInfos);
        }

        protected RestoreFlowWriteMessage BuildRestoreInfo()
        {
            return new RestoreFlowWriteMessage
            {
                OriginalHierarchyItem = hierarchyItem,
                HierarchyItems = hierarchyItems,
                MessageId = requestId,
                DataFileInfos = dataFileInfos,
                FlowInfos = flows,
                DesktopElementInfos = desktopElementInfos,
                WebElementInfos = webElementInfos,
                Flowcharts = flowcharts,
                ImageCollectionInfos = imageCollectionInfos,
                InteractiveImageInfos = imageInfos,
                Metadatas = metadatas,
                SubFlowInfos = subFlowInfos,
                AffectedFlowChartsInfo = affectedFlowChartsInfo,
                Version = version
            };
        }

        /// <summary>
        /// Removes from assets every element whose revision entity has the same Id and Version in
        /// both snapshots. An element that is absent from the current snapshot has a null version
        /// there, so it is always kept.
        /// </summary>
        protected void FilterNotChanged<TAsset, TRevisionEntity>(List<TAsset> assets, Func<RevisionFullInfoSnapshot, List<TRevisionEntity>> getRevisionEntities)
            where TAsset : Asset
            where TRevisionEntity : PrineRo.Entities.RevisionHistory.RevisionHistoryEntity
        {
            var currentRevisionEntities = getRevisionEntities(snapshotCurrentFullInfo);
            var elementsToRestore = getRevisionEntities(snapshotToRestoreFullInfo);
            foreach (var elementToRestore in elementsToRestore)
            {
                var sameElementId = currentRevisionEntities.Where(x => x.Id == elementToRestore.Id).ToList();
                var currentElement = sameElementId.Count > 0 ? sameElementId[0] : null;
                if (currentElement?.Version == elementToRestore.Version)
                {
                    // First throws if an element that is listed in the revision has no matching
                    // asset, which happens when an earlier filter has already removed it.
                    assets.Remove(assets.First(x => x.Id == elementToRestore.EntityId));
                }
            }
        }

        protected void CollectAffected<TAsset, TLValue>(List<TAsset> assets, List<TLValue> lValueEntities)
            where TAsset : Asset
            where TLValue : LInfoValueEntity
        {
            var affected = RevisionHistoryCollectInfoUnitOfWork.GetAffectedFlowcharts<TLValue>(session, assets.Select(x => x.Id).ToList());

            CollectAffected(assets, affected);
        }

        protected void CollectAffected<TAsset>(List<TAsset> assets) where TAsset : Asset, IFlowchartHandler
        {
            var affected = RevisionHistoryCollectInfoUnitOfWork.GetAffectedFlowchartsBySubFlows(session, assets.Select(x => x as IFlowchartHandler).ToList());

            CollectAffected(assets, affected);
        }

        /// <summary>
        /// affectedByAssets pairs each asset id (named mainFlowchartId) with the flowcharts that
        /// use it. The asset must be present in assets, otherwise First throws.
        /// </summary>
        private void CollectAffected<TAsset>(List<TAsset> assets, List<(Guid mainFlowchartId, List<Guid> flowchartIds)> affectedByAssets) where TAsset : Asset
        {
            foreach (var affectedByAsset in affectedByAssets)
            {

                TAsset asset = assets.First(x => x.Id == affectedByAsset.mainFlowchartId);
                foreach (var flowchartId in affectedByAsset.flowchartIds)
                {
                    // Flowcharts that are themselves restored are skipped, because they are
                    // already part of the message.
                    if (flowcharts.Any(x => x.Id == flowchartId)) continue;
                    if (!affectedFlowChartsInfo.ContainsKey(flowchartId))
                        affectedFlowChartsInfo.Add(flowchartId, new List<Asset> { asset });
                    else
                        affectedFlowChartsInfo[flowchartId].Add(asset);
                }
            }
        }

        protected override List<HierarchyItemMetadata> GetMetadata()
        {
            List<HierarchyItemMetadata> results = new List<HierarchyItemMetadata>();
            results.AddRange(CollectionMetadata(_snapshot.FlowInfos));
            results.AddRange(CollectionMetadata(_snapshot.SubflowInfos));
            results.AddRange(CollectionMetadata(_snapshot.DesktopElementInfo));
            results.AddRange(CollectionMetadata(_snapshot.WebElementInfo));
            results.AddRange(CollectionMetadata(_snapshot.ImageCollectionInfo));
            results.AddRange(CollectionMetadata(_snapshot.ImageInfo));
            results.AddRange(CollectionMetadata(_snapshot.DataFileInfo));
            return results;
        }

        private IEnumerable<HierarchyItemMetadata> CollectionMetadata<T>(List<T> assets) where T : IAssetTypedEntity
        {
            // A null list from the snapshot adds no metadata instead of throwing.
            return assets?.Select(e => new HierarchyItemMetadata() { Description = e.Description, Id = e.Id, Type = e.Type, Title = e.Title })
                ?? Enumerable.Empty<HierarchyItemMetadata>();

        }
        /// <summary>
        /// All children share one sibling chain across the asset types, in the order sub-flows,
        /// desktop, web, image collections, loose images, data files. Reordering the calls changes
        /// the resulting tree order.
        /// </summary>
        protected override IEnumerable<FlowTreeHierarchyItem> GetCloneChildItems(FlowTreeHierarchyItem hierarchyItem)
        {
            Guid? previousSiblingId = null;
            var results = new List<FlowTreeHierarchyItem>();

            results.AddRange(GetFlowTreeHierarchyItem(hierarchyItem.Id, _snapshot.SubflowInfos, ref previousSiblingId));
            results.AddRange(GetFlowTreeHierarchyItem(hierarchyItem.Id, _snapshot.DesktopElementInfo, ref previousSiblingId));
            results.AddRange(GetFlowTreeHierarchyItem(hierarchyItem.Id, _snapshot.WebElementInfo, ref previousSiblingId));
            results.AddRange(GetFlowTreeHierarchyItem(hierarchyItem.Id, _snapshot.ImageCollectionInfo, ref previousSiblingId));
            // Images that belong to an image collection are left out here, so they are not also
            // listed as direct children of the flow.
            var interactiveImageInfos = GetInteractiveImageInfos(ref previousSiblingId);
            results.AddRange(GetFlowTreeHierarchyItem(hierarchyItem.Id, interactiveImageInfos, ref previousSiblingId));
            results.AddRange(GetFlowTreeHierarchyItem(hierarchyItem.Id, _snapshot.DataFileInfo, ref previousSiblingId));

            return results;
        }

        private IEnumerable<FlowTreeHierarchyItem> GetFlowTreeHierarchyItem<T>
            (Guid parentId, List<T> assets, ref Guid? previousSiblingId)
            where T : IAssetTypedEntity
        {
            // A ref parameter cannot be captured in a lambda, so a local copy carries the chain,
            // and its final value is written back afterwards.
            var lastSiblingId = previousSiblingId;
            var result = assets?.Select(e => GetFlowTreeHierarchyItem(parentId, e, ref lastSiblingId)).ToList() ?? new List<FlowTreeHierarchyItem>();
            previousSiblingId = lastSiblingId;
            return result;
        }

        private static FlowTreeHierarchyItem GetFlowTreeHierarchyItem(Guid parentId, IAssetTypedEntity asset, ref Guid? previousSiblingId)
        {
            var result = new FlowTreeHierarchyItem
            {
                Type = asset.Type,
                MetadataId = asset.Id,
                Title = asset.Title,
                ParentId = parentId,
                PreviousSiblingId = previousSiblingId
            };
            // The next item links to this one. For example, with items A, B, C, A has no previous
            // sibling, B points to A, and C points to B.
            previousSiblingId = result.Id;
            return result;
        }

        private List<InteractiveImageInfo> GetInteractiveImageInfos(ref Guid? lastSiblingId)
        {
            // Copies the list, so that RemoveAll leaves the snapshot's own ImageInfo untouched.
            var interactiveImageInfos = new List<InteractiveImageInfo>(_snapshot.ImageInfo);
            var idsInCollections = new List<Guid>();
            foreach (var imageCollectionInfo in _snapshot.ImageCollectionInfo)
            {
                idsInCollections.AddRange(imageCollectionInfo.Items.Select(x => x.MetadataId));
            }

            interactiveImageInfos.RemoveAll(x => idsInCollections.Contains(x.Id));
            return interactiveImageInfos;
        }
    }
}

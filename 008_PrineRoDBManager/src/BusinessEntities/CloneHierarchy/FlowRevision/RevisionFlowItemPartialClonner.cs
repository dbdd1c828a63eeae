using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.Entities;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Enums;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.FlowRevision
{
    class RevisionFlowItemPartialClonner : BaseRevisionFlowItemClonner
    {
        public RevisionFlowItemPartialClonner(PrineRo.Base.DB.IMainDBSession session, Guid requestId, RevisionFullInfoSnapshot snapshotToRestore, RevisionFullInfoSnapshot snapshotCurrent, int version, FlowTreeHierarchyItem asset, Guid destinationAssetId) : base(session, requestId, snapshotToRestore, snapshotCurrent, version, asset, destinationAssetId) { }

        protected override void CollectInfos()
        {
            // Only metadata ids that no longer exist in the current tree are restored; a Flow root
            // is taken out first so that the lookup cannot mark it as existing.
            var ids = hierarchyItems.Select(e => e.MetadataId).ToList();
            if (hierarchyItem.Type == EnumAssetHierarchyType.Flow)
            {
                ids.Remove(hierarchyItem.MetadataId);
            }

            var existingItems = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session).GetByMetadataIds(ids);
            var exists = existingItems.Select(e => e.MetadataId).ToList();

            // A Flow root is added back after the difference, so it is always restored even when
            // its metadata still exists.
            var notExists = ids.Except(exists).ToList();
            if (hierarchyItem.Type == EnumAssetHierarchyType.Flow)
            {
                notExists.Add(hierarchyItem.MetadataId);
            }
            // Hierarchy items and metadata are narrowed to the missing set, and the root's own
            // metadata is always kept.
            hierarchyItems = hierarchyItems.Where(e => notExists.Contains(e.MetadataId)).ToList();
            metadatas = metadatas.Where(e => e.Id == hierarchyItem.MetadataId || notExists.Contains(e.Id)).ToList();

            // Flow infos are taken whole from the snapshot and are not filtered by the missing
            // set.
            flows = _snapshot.FlowInfos.ToList();

            List<T> Filter<T>(List<T> assets) where T : IBaseAsset => assets.Where(e => notExists.Contains(e.Id)).ToList();

            subFlowInfos = Filter(_snapshot.SubflowInfos);

            // Flowcharts are skipped only when every subflow that uses them still exists; one kept
            // subflow that shares a flowchart keeps that flowchart.
            var skipFlowcharts = _snapshot.SubflowInfos.Select(e=>e.FlowchartId).Except(subFlowInfos.Select(e=>e.FlowchartId)).ToList();
            flowcharts = _snapshot.Flowcharts.Where(e => !skipFlowcharts.Contains(e.Id)).ToList();

            webElementInfos = Filter(_snapshot.WebElementInfo);
            desktopElementInfos = Filter(_snapshot.DesktopElementInfo);
            dataFileInfos = Filter(_snapshot.DataFileInfo);
            imageInfos = Filter(_snapshot.ImageInfo);
            imageCollectionInfos = Filter(_snapshot.ImageCollectionInfo);
        }

        /// <summary>
        /// The affected data is gathered first, because the restore message is built from it.
        /// </summary>
        protected override IBaseMessage CreateRestoreInfo()
        {
            CollectAffected();
            return BuildRestoreInfo();
        }
    }
}

using System;
using System.Linq;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.Cases;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.FlowRevision
{
    internal class RevisionFlowItemFullRestoreClonner : BaseRevisionFlowItemClonner
    {
        public RevisionFlowItemFullRestoreClonner(IMainDBSession session, Guid requestId, RevisionFullInfoSnapshot snapshotToRestore, RevisionFullInfoSnapshot snapshotCurrent,int version, FlowTreeHierarchyItem asset, Guid destinationAssetId) :
            base(session, requestId, snapshotToRestore, snapshotCurrent, version, asset, destinationAssetId)
        {
        }

        /// <summary>
        /// Restoring in place keeps only the tree nodes whose metadata no longer has a node in the
        /// database. Those nodes are recreated, and the existing ones are left as they are.
        /// </summary>
        protected override void CollectInfos()
        {

            var idsToSearch = hierarchyItems.Select(e => e.MetadataId).ToList();
            var existNodesIds = DBContainer.GetManager<IFlowTreeHierarchyEntityManager>(session).GetByMetadataIds(idsToSearch)
                .Select(e => e.MetadataId).ToList();
            var idsToRestore = idsToSearch.Except(existNodesIds).ToList();
            hierarchyItems = hierarchyItems.Where(e => idsToRestore.Contains(e.MetadataId)).ToList();

            // Runs after the trimming step, although the base class still fills the asset lists
            // from the whole snapshot.
            base.CollectInfos();
        }
    }
}

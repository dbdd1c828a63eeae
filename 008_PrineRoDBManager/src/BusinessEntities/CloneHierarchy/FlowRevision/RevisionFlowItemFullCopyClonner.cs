using System;
using PrineRo.AutomationStudio.Common.BusinessEntities.RevisionHistory;
using PrineRo.Base.DB;
using PrineRo.Entities;
using PrineRo.Entities.Cases;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.FlowRevision
{
    /// <summary>
    /// Adds nothing to the base class: every child in the revision is rebuilt, whether or not it
    /// already exists in the tree.
    /// </summary>
    internal class RevisionFlowItemFullCopyClonner : BaseRevisionFlowItemClonner
    {
        public RevisionFlowItemFullCopyClonner(IMainDBSession session, Guid requestId, RevisionFullInfoSnapshot snapshotToRestore, RevisionFullInfoSnapshot snapshotCurrent,int version, FlowTreeHierarchyItem asset, Guid destinationAssetId) :
            base(session, requestId, snapshotToRestore, snapshotCurrent, version, asset, destinationAssetId)
        {
        }
    }
}

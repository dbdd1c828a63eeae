using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Requests;
using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.BusinessEntities.CloneHierarchy.Abstractions
{
    /// <summary>
    /// Base for all assets, which contain references to metadata in their hierarchies.
    /// </summary>
    /// <typeparam name="THierarchy">Hierarchy type, e.g. <see cref="FlowTreeHierarchyItem"/></typeparam>
    /// <typeparam name="TSortOrder">Hierarchy sort order type, e.g. <see cref="FlowTreeSortOrder"/></typeparam>
    /// <typeparam name="TMetadata">Metadata asset type, e.g. <see cref="Flowchart"/></typeparam>
    abstract class HierarchyMetadataItemClonner<THierarchy, TSortOrder, TMetadata> : HierarchyItemClonner<THierarchy, TSortOrder> where THierarchy : IMetadataAssetHierarchy, new() where TSortOrder : SortOrder, new() where TMetadata : BaseAsset, new()
    {
        protected List<TMetadata> metadatas = new List<TMetadata>();

        protected HierarchyMetadataItemClonner(IMainDBSession session, Guid requestId, THierarchy asset, Guid destinationAssetId, CopyMode copyMode, Guid newHierarchyItemId) : base(session, requestId, asset, destinationAssetId, copyMode, newHierarchyItemId) { }

        protected override void CollectItems()
        {
            base.CollectItems();
            CollectMetadata();
        }

        void CollectMetadata()
        {
            metadatas = GetMetadata();
        }

        protected virtual List<TMetadata> GetMetadata()
        {
            var mgr = DBContainer.GetManager<IBaseEntityManager<TMetadata>>(session);
            var ids = hierarchyItems.Select(e => e.MetadataId).ToList();
            // The root's metadata is fetched together with that of its descendants.
            ids.Add(hierarchyItem.MetadataId);
            return mgr.Get(ids).ToList();
        }

        protected virtual void RemapMetadataIds()
        {
            metadatas.ForEach(e => e.Id = GetNewId(e.Id));
        }

        /// <summary>
        /// The root item gets its new id and metadata id, and its parent becomes the destination.
        /// </summary>
        protected virtual void RemapClonedItemId()
        {
            hierarchyItem.Id = GetNewId(hierarchyItem.Id);
            hierarchyItem.ParentId = GetMappedId(hierarchyItem.ParentId);
            hierarchyItem.MetadataId = GetNewId(hierarchyItem.MetadataId);
        }

        protected virtual void RemapHierarchyId()
        {
            // Each item receives a new id, and its parent is only looked up. Parents listed
            // earlier or seeded in the map resolve to their new ids; any other parent keeps its
            // old id.
            hierarchyItems.ForEach(e => { e.Id = GetNewId(e.Id); e.ParentId = GetMappedId(e.ParentId); e.MetadataId = GetNewId(e.MetadataId); });
        }
    }
}

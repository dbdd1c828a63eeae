using PrineRo.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    internal partial class SortManager
    {
        /// <summary>
        /// Unlinks the asset from its old place, then links it after siblingBeforeId (first when
        /// null) among the children of its parent.
        /// </summary>
        private List<(Guid, Guid?)> SortAndSave<T, TOrder>(T asset, Guid? siblingBeforeId, Guid? oldPreviousId, Func<Guid, List<T>> getSiblings)
            where T : IBaseAssetHierarchy
            where TOrder : SortOrder, new()
        {
            // Each written order as (id, previous sibling id), in write order.
            var result = new List<(Guid, Guid?)>();
            var previousId = oldPreviousId ?? GetPreviousSiblingIdByAssetId<TOrder>(asset.Id);

            // Looked up before any write. Once the new next is saved pointing at this asset, it
            // would match here too.
            var oldNext = GetOldNextItem<TOrder>(asset.Id);
            if (oldNext != null)
            {
                // Closes the gap left behind. E.g. A,B,C,D with B moved after C: C gets A, D gets
                // B, B gets C, giving A,C,B,D.
                oldNext.PreviousSiblingId = previousId;
                SaveOrder(oldNext, result);
            }

            // Without a parent, no sibling is relinked and only the asset's own order is written.
            var siblings = asset.ParentId.HasValue ? getSiblings(asset.ParentId.Value) : new List<T>();
            // The asset itself is skipped because its stored previous may still equal
            // siblingBeforeId. A null siblingBeforeId finds the current first child.
            var newNext = siblings.FirstOrDefault(e => e.Id != asset.Id && e.PreviousSiblingId == siblingBeforeId);
            if (newNext != null)
            {
                SaveOrder(new TOrder { Id = newNext.Id, PreviousSiblingId = asset.Id }, result);
            }

            SaveOrder(new TOrder { Id = asset.Id, PreviousSiblingId = siblingBeforeId }, result);
            return result;
        }

        private void SaveOrder<TOrder>(TOrder order, List<(Guid, Guid?)> result) where TOrder : SortOrder, new()
        {
            Session.Query.InsertOrReplace(Session.Connection, Session.Transaction, order);
            result.Add((order.Id, order.PreviousSiblingId));
        }
    }
}

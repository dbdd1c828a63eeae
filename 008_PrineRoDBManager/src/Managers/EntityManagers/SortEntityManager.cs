using PrineRo.Base.DB;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace  PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Keeps the sibling order held as a linked list, where each entry points to the entry before
    /// it through PreviousSiblingId.
    /// </summary>
    internal class SortEntityManager<T> : BaseDBEntityManager<T>, ISortEntityManager<T> where T : SortOrder, new()
    {
        private static readonly string sortOrderSiblingIdPropertyName = nameof(SortOrder.PreviousSiblingId);
        private static readonly string idPropertyName = nameof(SortOrder.Id);

        public SortEntityManager(IDBSession session) : base(session)
        {
        }

        /// <summary>
        /// When an entity leaves its position, the entry that followed it takes over its
        /// predecessor, which closes the gap in the chain.
        /// </summary>
        public T UpdateNextEntitySortOrder(T entity)
        {
            var toUpdate = TryGetSortOrderBySiblingId(entity.Id);

            if (toUpdate != null)
            {
                toUpdate.PreviousSiblingId = entity.PreviousSiblingId;
                Update(toUpdate);
                return toUpdate;
            }

            return null;
        }

        public T InsertAndMoveNext<THierarchy>(T sortEntity, THierarchy hierarchy, Func<Guid, IList<THierarchy>> getByParentAction) where THierarchy : IAssetHierarchy, new()
        {
            var next = hierarchy.ParentId.HasValue
                ? getByParentAction(hierarchy.ParentId.Value)
                    .FirstOrDefault(e => e.Id != sortEntity.Id && e.PreviousSiblingId == sortEntity.PreviousSiblingId)
                : default;

            Insert(sortEntity);

            var toUpdate = next == null ? null : Get(next.Id);
            if (toUpdate == null)
            {
                return null;
            }

            toUpdate.PreviousSiblingId = sortEntity.Id;
            Update(toUpdate);
            return toUpdate;
        }

        private T TryGetSortOrderBySiblingId(Guid? id)
        {
            var name = typeof(T).Name;
            return Session
                .Query
                .Get<T>(Session.Connection, "SELECT * FROM " + name + " WHERE " + sortOrderSiblingIdPropertyName + "=" +
                                            id.ToRowValue())
                .FirstOrDefault();
        }

        /// <summary>
        /// Handles a batch of entities leaving at once; a run of removed neighbours is skipped as a
        /// whole.
        /// </summary>
        public List<T> UpdateNextEntitiesSortOrder(List<T> entities)
        {
            // ToDictionary throws if the same Id appears twice.
            var dictionary = entities.ToDictionary(e => e.Id, e => e);
            var toUpdate = TryGetSortOrderBySiblingId(dictionary.Keys.ToList());
            foreach (var sortOrderEntry in toUpdate)
            {
                sortOrderEntry.PreviousSiblingId =
                    SortOrderPreviousSiblingId(dictionary, sortOrderEntry.PreviousSiblingId.Value);
                Update(sortOrderEntry);
            }

            return toUpdate;
        }

        /// <summary>
        /// Follows the chain back through removed entries to the first one not being removed, e.g.
        /// for C→B→A with B and A removed, C gets A's predecessor.
        /// </summary>
        private static Guid? SortOrderPreviousSiblingId(Dictionary<Guid, T> dictionary, Guid previousSiblingId)
        {
            Guid? keyToCheck = dictionary[previousSiblingId].PreviousSiblingId;
            // Assumes the removed entries form no cycle, since a cycle would make this loop run
            // forever.
            while (keyToCheck.HasValue && dictionary.ContainsKey(keyToCheck.Value))
            {
                keyToCheck = dictionary[keyToCheck.Value].PreviousSiblingId;
            }

            return keyToCheck;
        }


        private List<T> TryGetSortOrderBySiblingId(List<Guid> ids)
        {
            var name = typeof(T).Name;
            var stringList = string.Join(", ", ids.Select(e => $"'{e}'"));

            return Session
                .Query
                .Get<T>(Session.Connection, "SELECT * FROM " + name + " WHERE " + sortOrderSiblingIdPropertyName + " in (" +
                                            stringList + ")")
                .ToList();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities.UIElements.Strategy;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Base manager for strategy rows of type T. Each row belongs to an element through ElementId
    /// and is ordered by ListIndex. Derived classes supply the element info table and can rename
    /// any column.
    /// </summary>
    internal abstract class ElementStrategyManager<T> : MainDBEntityManager<T>, IStrategyHolderManager<T>
        where T : Entities.BaseAsset, IStrategyHolder, new()
    {
        protected ElementStrategyManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        /// <summary>
        /// The column and table names below are used verbatim in bracketed SQL identifiers. An
        /// override must return a name that exists in the schema.
        /// </summary>
        protected virtual string ElementStrategyTable => typeof(T).Name;
        protected virtual string ElementStrategyElementId => nameof(IStrategyHolder.ElementId);
        protected virtual string ElementStrategyId => nameof(Entities.BaseAsset.Id);
        protected virtual string ElementStrategyListIndex => nameof(IStrategyHolder.ListIndex);

        protected abstract string ElementInfoTable { get; }
        protected virtual string ElementInfoId => nameof(Entities.BaseAsset.Id);
        protected virtual string ElementSelectedStrategyId => nameof(IStrategyOwnerAsset<T>.SelectedStrategyId);

        protected virtual string DeleteRangeByElementIdTemplate =>
            $@"DELETE FROM [{ElementStrategyTable}] WHERE [{ElementStrategyElementId}] IN (@Range);";

        /// <summary>
        /// Loads the strategies of all given elements in one query, sorted by ListIndex across the
        /// whole result. Rows of different elements are interleaved by index, not grouped by
        /// element.
        /// </summary>
        public List<T> GetByElementIds(IEnumerable<Guid> elementIds)
        {
            var script = GetSelectManyQuery() +
                $" WHERE [{ElementStrategyElementId}] in ({string.Join(",", elementIds.Select(id => $"'{id}'"))})" +
                $" ORDER BY [{ElementStrategyListIndex}];";
            var res = Session.Query.Get<T>(Session.Connection, script);
            return res?.ToList();
        }

        /// <summary>
        /// Loads the strategies of one element that are not yet in loadedIds, sorted by ListIndex.
        /// A null or empty loadedIds drops the NOT IN filter, so every strategy of the element is
        /// returned.
        /// </summary>
        public List<T> GetUnloaded(Guid elementId, Guid[] loadedIds)
        {
            // The filter ends with a space so that ORDER BY stays a separate token when the two
            // are concatenated.
            var loadedCriteria = loadedIds != null && loadedIds.Length > 0
                ? $"AND [{ElementStrategyId}] NOT IN ({string.Join(",", loadedIds.Select(e => $"'{e}'"))}) "
                : string.Empty;
            // Pieces join as "select WHERE ... AND ... NOT IN (...) ORDER BY ...". Each piece
            // carries its own trailing space.
            var script = GetSelectManyQuery() + " " +
                $@"WHERE [{ElementStrategyElementId}] = '{elementId}' " +
                $@"{loadedCriteria}" +
                $"ORDER BY [{ElementStrategyListIndex}];";
            var res = Session.Query.Get<T>(Session.Connection, script);
            return res?.ToList();
        }

        /// <summary>
        /// Deletes the strategies of the given elements. The delete is run through the Get call,
        /// and the result is never null: an empty list stands in for a null reply.
        /// </summary>
        public List<T> DeleteByElementIds(IEnumerable<Guid> elementIds)
        {
            var idsAsString = string.Join(",", elementIds.Select(id => $@"'{id}'"));
            var script = DeleteRangeByElementIdTemplate.Replace("@Range", idsAsString);

            return Session.Query.Get<T>(Session.Connection, script)
                ?.ToList() ?? new List<T>();
        }

        /// <summary>
        /// Uses the strategy table name, not typeof(T).Name, so an override of ElementStrategyTable
        /// also changes which registered command is used.
        /// </summary>
        private string GetSelectManyQuery() =>
            CommandRegistry.Instance.GetCommand(ElementStrategyTable, PrineRo.Base.DB.CommandType.GetByField);
    }
}

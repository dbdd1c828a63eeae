using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Item manager for the main database. It looks up element items of type T by the element they
    /// belong to. The table and base select come from the command registered under T's type name.
    /// </summary>
    internal class ElementItemEntityManager<T>: MainDBEntityManager<T>,IElementItemEntityManager<T>
        where T : BaseAsset, Entities.UIElements.IElementItemEntity, new()
    {
        public ElementItemEntityManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        /// <summary>
        /// Returns every item whose ElementId is one of the given ids. The result is null if the
        /// query layer returns null.
        /// </summary>
        public List<T> GetByBlockIds(List<Guid> elementIds)
        {
            // The query is built as one text statement with the ids inlined, so all ids go in a
            // single round trip.
            var res = Session.Query.Get<T>(Session.Connection, GetSelectQuery(elementIds));
            return res?.ToList();
        }

        /// <summary>
        /// Appends an IN filter to the registered select. For two ids a and b the tail reads "WHERE
        /// ElementId in ('a','b')". Each Guid is quoted because the ids are compared as text.
        /// </summary>
        private string GetSelectQuery(List<Guid> id)
        {
            // The registered GetByField command is expected to end before a WHERE clause, since
            // this text is appended straight after it.
            return CommandRegistry.Instance.GetCommand(typeof(T).Name, PrineRo.Base.DB.CommandType.GetByField) +
            $" WHERE {nameof(Entities.UIElements.IElementItemEntity.ElementId)} in " +
            $"({string.Join(",", id.Select(e => $"'{e}'"))})";
        }

        /// <summary>
        /// Single-id form of GetByBlockIds. It returns all items of that element, or null when the
        /// query layer returns null.
        /// </summary>
        public List<T> GetByBlockId(Guid elementId)
        {
            var res = Session.Query.Get<T>(Session.Connection, GetSelectQuery(elementId));
            return res?.ToList();
        }

        /// <summary>
        /// Builds "WHERE ElementId = 'id'" after the registered select, quoting the Guid the same
        /// way as the list overload.
        /// </summary>
        private string GetSelectQuery(Guid id)
        {
            var baseSelectQuery = CommandRegistry.Instance.GetCommand(typeof(T).Name, PrineRo.Base.DB.CommandType.GetByField);
            return $"{baseSelectQuery} WHERE {nameof(Entities.UIElements.IElementItemEntity.ElementId)} = '{id}'";
        }
    }
}

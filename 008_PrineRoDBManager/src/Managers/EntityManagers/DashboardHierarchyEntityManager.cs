using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Extentions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Constants;
using PrineRo.Entities.Dashboards;
using PrineRo.DB.SQLite;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    class DashboardHierarchyEntityManager : MainDBEntityManager<DashboardHierarchyItem>, IDashboardHierarchyEntityManager
    {
        public DashboardHierarchyEntityManager(IMainDBSession session) : base(session)
        {
        }


        /// <summary>
        /// Returns null rather than an empty list when the query layer returns null.
        /// </summary>
        public List<DashboardHierarchyItem> GetByParentId(Guid parentId)
        {
            var result = Session.Query.Get<DashboardHierarchyItem>(Session.Connection,
                $"{GetSelectQuery()} WHERE {hierarchyItemParentId} = '{parentId}'");

            return result?.ToList();
        }

        public DashboardHierarchyItem GetFirstByMetadataId(Guid metadataId)
        {
            var result = Session.Query.Get<DashboardHierarchyItem>(Session.Connection,
                $"{GetSelectQuery()} WHERE {metadataIdName} = '{metadataId}'");

            return result?.FirstOrDefault();
        }

        /// <summary>
        /// These names are plain strings and must match the dashboard tables and columns.
        /// </summary>
        static string IdVar = "@Id";
        static string hierarchyTable = "DashboardHierarchyItem";
        static string hierarchyItemParentId = "ParentId";
        static string metadataIdName = "MetadataId";
        static string metadataTable = "DashboardHierarchyItemMetadata";
        static string titleName = "Title";

        /// <summary>
        /// Same root-first path query as for environments, on the dashboard tables.
        /// </summary>
        static string GetHierarchyPathById = $@"
WITH RECURSIVE path(level, name, parent) AS (
    SELECT 0, {metadataTable}.{titleName}, {hierarchyTable}.{hierarchyItemParentId}
    FROM {hierarchyTable}
    JOIN {metadataTable} ON {metadataTable}.Id = {hierarchyTable}.{metadataIdName}
    WHERE {hierarchyTable}.Id = {IdVar}
    UNION ALL
    SELECT path.level + 1,
           {metadataTable}.{titleName},
           {hierarchyTable}.{hierarchyItemParentId}
    FROM {hierarchyTable}
    JOIN {metadataTable} ON {metadataTable}.Id = {hierarchyTable}.{metadataIdName}
    JOIN path ON {hierarchyTable}.Id = path.parent
),
path_from_root AS (
    SELECT name
    FROM path
    ORDER BY level DESC
)
SELECT group_concat(name, ' > ')
FROM path_from_root;";

        /// <summary>
        /// A missing id or an empty chain makes group_concat give NULL, so the result is null.
        /// </summary>
        public string GetHierarchyItemPath(Guid id)
        {
            var query = GetHierarchyPathById.Replace(IdVar, id.ToRowValue());
            return Session.Query.ExecuteScalar<string>(Session.Connection, query, transaction: Session.Transaction);
        }

        /// <summary>
        /// The id is a metadata id; with no hierarchy row only its own title is returned, or null.
        /// </summary>
        public string GetHierarchyItemPathByInfoId(Guid id)
        {
            var item = this.GetFirstByMetadataId(id);
            if (item == null)
            {
                return Session.Query.Get<DashboardHierarchyItemMetadata>(Session.Connection, id).FirstOrDefault()?.Title;
            }

            var query = GetHierarchyPathById.Replace(IdVar, item.Id.ToRowValue());
            return Session.Query.ExecuteScalar<string>(Session.Connection, query, transaction: Session.Transaction);
        }

        /// <summary>
        /// The title is matched case-insensitively with single quotes escaped; only the first match
        /// is returned.
        /// </summary>
        public DashboardHierarchyItem GetFirstChildWithTheSameName(Guid parentId, string titleToFind)
        {
            return Session.Query.GetFirstOrDefault<DashboardHierarchyItem>(
                Session.Connection,
                $@"{this.GetSelectQuery()} WHERE {hierarchyItemParentId} = '{parentId}' AND {titleName} = '{titleToFind.EscapeSingleQuote()}' COLLATE NOCASE LIMIT 1");
        }

        /// <summary>
        /// Uses the command registered under the environment-named type, looked up for the
        /// dashboard table.
        /// </summary>
        public List<ItemMapperEntity> DeleteItemAndChilds(IReadOnlyList<DashboardHierarchyItem> items)
        {
            // Ids are quoted and comma separated to fill the @Range slot.
            var itemsString = string.Join(", ", items.Select(e => $"'{e.Id}'"));

            var query = CommandRegistry.Instance.GetCommand(hierarchyTable, CommandType.RecursiveDeleteStatementForEnvirionmen)
                                       .Replace("@Range", itemsString ?? "");

            return Session.Query.Get<ItemMapperEntity>(Session.Connection, query)?.ToList()
                   ?? new List<ItemMapperEntity>();
        }

        private string GetSelectQuery()
        {
            return CommandRegistry.Instance.GetCommand(hierarchyTable, CommandType.SelectAll);
        }
    }
}

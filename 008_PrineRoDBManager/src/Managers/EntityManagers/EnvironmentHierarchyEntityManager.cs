using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.Manager.Extentions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Constants;
using PrineRo.Entities.Environments;
using PrineRo.DB.SQLite;
using PrineRo.Base.DB;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    internal class EnvironmentHierarchyEntityManager : MainDBEntityManager<EnvironmentHierarchy>,
        IEnvironmentHierarchyEntityManager
    {
        private static string hierarchyTable = nameof(EnvironmentHierarchy);
        private static string metadataTable = nameof(EnvironmentHierarchyItemMetadata);
        private static string titleName = nameof(EnvironmentHierarchyItemMetadata.Title);
        private static string hierarchyItemParentId = nameof(BaseHierarchyItem.ParentId);
        private static string metadataIdName = nameof(BaseHierarchyItem.MetadataId);

        public EnvironmentHierarchyEntityManager(IMainDBSession session) : base(session)
        {
        }

        public List<EnvironmentHierarchy> GetByParentId(Guid parentId)
        {
            var result = Session.Query.Get<EnvironmentHierarchy>(Session.Connection,
                $"{GetSelectQuery()} WHERE {hierarchyItemParentId} = '{parentId}'");

            return result?.ToList();
        }

        public EnvironmentHierarchy GetFirstByMetadataId(Guid metadataId)
        {
            var result = Session.Query.Get<EnvironmentHierarchy>(Session.Connection,
                $"{GetSelectQuery()} WHERE {metadataIdName} = '{metadataId}'");

            return result?.FirstOrDefault();
        }

        /// <summary>
        /// Returns the rows the stored recursive delete command selects; an empty list stands in
        /// for a null result.
        /// </summary>
        public List<ItemMapperEntity> DeleteItemAndChilds(IReadOnlyList<EnvironmentHierarchy> items)
        {
            // Ids are quoted and comma separated, e.g. "'a', 'b'", to fill the @Range slot of the
            // stored command.
            var itemsString = string.Join(", ", items.Select(e => $"'{e.Id}'"));

            // The stored command must contain the text @Range; every occurrence is replaced.
            var query = CommandRegistry.Instance.GetCommand(hierarchyTable, CommandType.RecursiveDeleteStatementForEnvirionmen)
                                       .Replace("@Range", itemsString ?? "");

            return Session.Query.Get<ItemMapperEntity>(Session.Connection, query)?.ToList()
                   ?? new List<ItemMapperEntity>();
        }

        private static readonly Type meType = typeof(EnvironmentHierarchy);
        private static readonly string tableName = meType.Name;
        private static readonly string idPropertyName = nameof(EnvironmentHierarchy.Id);
        /// <summary>
        /// Sort order table name is built by joining the two type names.
        /// </summary>
        private static readonly string sortOrderTableName = typeof(EnvironmentHierarchy).Name + typeof(SortOrder).Name;
        private static readonly string sortOrderIdPropertyName = $"Id";
        private static readonly string sortOrderSiblingIdPropertyName = $"PreviousSiblingId";

        public List<AssetTitleInfo> GetAssetsTitleInfos()
        {
            // LEFT JOIN keeps metadata with no matching info row; IsDeleted then comes back as
            // NULL.
            var query = $"SELECT metadata.{idPropertyName}, metadata.{titleName}, info.{nameof(AssetTitleInfo.IsDeleted)} FROM {metadataTable} as metadata\r\n" +
                        $"LEFT JOIN {nameof(EnvironmentInfo)} as info ON metadata.{idPropertyName} = info.{idPropertyName}\r\n" +
                        $"WHERE metadata.{nameof(EnvironmentHierarchyItemMetadata.Type)} = {(int) HierarchyItemType.EnvironmentInfo}";

            var items = Session.Query.Get<AssetTitleInfo>(Session.Connection, query);
            return items?.ToList();
        }

        static string IdVar = "@Id";

        /// <summary>
        /// Walks from the item up through ParentId to the root, collecting each title with a rising
        /// level.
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

        public string GetHierarchyItemPath(Guid id)
        {
            // Every @Id in the template is replaced by the row form of the id.
            var query = GetHierarchyPathById.Replace(IdVar, id.ToRowValue());
            return Session.Query.ExecuteScalar<string>(Session.Connection, query, transaction: Session.Transaction);
        }

        /// <summary>
        /// The id is a metadata id; an item with no hierarchy row yields only its own title, or
        /// null if that is absent too.
        /// </summary>
        public string GetHierarchyItemPathByInfoId(Guid id)
        {
            var item = this.GetFirstByMetadataId(id);
            if (item == null)
            {
                return Session.Query.Get<EnvironmentHierarchyItemMetadata>(Session.Connection, id).FirstOrDefault()?.Title;
            }

            var query = GetHierarchyPathById.Replace(IdVar, item.Id.ToRowValue());
            return Session.Query.ExecuteScalar<string>(Session.Connection, query, transaction: Session.Transaction);
        }

        /// <summary>
        /// The title is matched case-insensitively and with single quotes escaped, so 'Prod' and
        /// 'prod' count as the same name.
        /// </summary>
        public EnvironmentHierarchy GetFirstChildWithTheSameName(Guid parentId, string titleToFind)
        {
            return Session.Query.GetFirstOrDefault<EnvironmentHierarchy>(
                Session.Connection,
                $@"{this.GetSelectQuery()} WHERE {hierarchyItemParentId} = '{parentId}' AND {titleName} = '{titleToFind.EscapeSingleQuote()}' COLLATE NOCASE LIMIT 1");
        }

        /// <summary>
        /// Select-all text comes from the shared command registry, keyed by table name.
        /// </summary>
        private string GetSelectQuery()
        {
            return CommandRegistry.Instance.GetCommand(hierarchyTable, CommandType.SelectAll);
        }
    }
}

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Extentions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.Reports;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    internal class ReportHierarchyEntityManager : MainDBEntityManager<ReportHierarchy>, 
                                                        IReportHierarchyEntityManager
    {
        private static string hierarchyTable = nameof(ReportHierarchy);
        private static string metadataTable = nameof(ReportHierarchyItemMetadata);

        private static string titleName = nameof(ReportHierarchyItemMetadata.Title);
        private static string hierarchyItemParentId = nameof(ReportHierarchy.ParentId);

        private static string reportEnvironmentName = nameof(ReportEnvironmentFilter);
        private static string idPropertyName = nameof(ReportHierarchy.Id);
        private static string metadataIdName = nameof(ReportHierarchy.MetadataId);
        private static string idReportName = nameof(ReportEnvironmentFilter.HierarchyId);
        private static string reportInfoId = nameof(ReportEnvironmentFilter.AssetId);

        private static string IdVar = "@Id";

        /// <summary>
        /// Recursive CTE: it starts at the item (level 0) and walks ParentId upward, one level per
        /// step, until no parent row exists.
        /// </summary>
        private static string GetHierarchyPathById =
            @"
WITH RECURSIVE path(level, name, parent) AS (
    SELECT 0, " + metadataTable + "." + titleName + ", " + hierarchyTable + "." + hierarchyItemParentId + @"
    FROM " + hierarchyTable + @"
    JOIN " + metadataTable + " ON " + metadataTable + ".Id = " + hierarchyTable + "." + metadataIdName + @"
    WHERE " + hierarchyTable + ".Id = " + IdVar + @"
    UNION ALL
    SELECT path.level + 1,
           " + metadataTable + "." + titleName + @",
           " + hierarchyTable + "." + hierarchyItemParentId + @"
    FROM " + hierarchyTable + @"
    JOIN " + metadataTable + " ON " + metadataTable + ".Id = " + hierarchyTable + "." + metadataIdName + @"
    JOIN path ON " + hierarchyTable + @".Id = path.parent
),
path_from_root AS (
    SELECT name
    FROM path
    ORDER BY level DESC
)
SELECT group_concat(name, ' > ')
FROM path_from_root;";

        public ReportHierarchyEntityManager(IMainDBSession session) : base(session)
        {

        }

        public List<ReportHierarchy> GetByParentId(Guid parentId)
        {
            var query = $"{GetSelectQuery()} WHERE {hierarchyItemParentId} = '{parentId}'";
            var entities = Session.Query.Get<ReportHierarchy>(Session.Connection, query);
            return entities?.ToList();
        }

        public ReportHierarchy GetFirstByMetadataId(Guid metadataId)
        {
            var entities = Session.Query.Get<ReportHierarchy>(Session.Connection, $"{GetSelectQuery()} WHERE {metadataIdName} = '{metadataId}'");
            return entities?.FirstOrDefault();
        }

        public string GetHierarchyItemPath(Guid id)
        {
            // The @Id placeholder is replaced by text substitution, not bound as a parameter, so
            // the id must be in row-value form.
            var script = GetHierarchyPathById.Replace(IdVar, id.ToRowValue());

            return Session.Query.ExecuteScalar<string>(Session.Connection, script, null, Session.Transaction);
        }

        /// <summary>
        /// The argument is a metadata id; if no hierarchy item points to that metadata, only the
        /// metadata title is returned and not a path.
        /// </summary>
        public string GetHierarchyItemPathByInfoId(Guid id)
        {
            var hierarchy = GetFirstByMetadataId(id);

            if (hierarchy == null)
            {
                var reportInfo = Session.Query.Get<ReportHierarchyItemMetadata>(Session.Connection, id);
                return reportInfo?.FirstOrDefault()?.Title ?? null;
            }

            var script = GetHierarchyPathById.Replace(IdVar, hierarchy.Id.ToRowValue());

            return Session.Query.ExecuteScalar<string>(Session.Connection, script, null, Session.Transaction);
        }

        public ReportHierarchy GetFirstChildWithTheSameName(Guid parentId,string titleToFind)
        {
            // Title is matched without regard to case, and single quotes are escaped because the
            // title is inlined into the SQL.
            string query = $"{GetSelectQuery()} WHERE {hierarchyItemParentId} = '{parentId}' AND {titleName} = '{titleToFind.EscapeSingleQuote()}' COLLATE NOCASE LIMIT 1";
            return Session.Query.GetFirstOrDefault<ReportHierarchy>(Session.Connection, query);
        }

        public List<ReportHierarchy> GetReportsByEnvironmentId(Guid environmentId)
        {
            // Joins report hierarchy items to the environment filter rows, where AssetId is the
            // report and HierarchyId is the environment.
            var query = $"SELECT sh.* FROM {hierarchyTable} AS sh JOIN {reportEnvironmentName} AS se ON sh.{idPropertyName} = se.{reportInfoId} WHERE se.{idReportName} = '{environmentId}'";
            var entities = Session.Query.Get<ReportHierarchy>(Session.Connection, query);
            return entities?.ToList();
        }

        public List<ItemMapperEntity> DeleteItemAndChilds(IReadOnlyList<ReportHierarchy> items)
        {
            var guids = string.Join(", ", items.Select(e => $"'{e.Id}'"));

            var command =  CommandRegistry.Instance.GetCommand(hierarchyTable, CommandType.DeleteByRange).Replace("@Range", guids ?? "");

            var entities = Session.Query.Get<ItemMapperEntity>(Session.Connection, command);
            return entities != null? entities.ToList() : new List<ItemMapperEntity>();
        }

        private string GetSelectQuery()
        {
            return CommandRegistry.Instance.GetCommand(hierarchyTable, CommandType.SelectAll);
        }
    }
}

using PrineRo.DB.Manager.Extentions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.Schedules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
    /// <summary>
    /// Queries the schedule tree: children, lookup by metadata, duplicate names and title lists.
    /// </summary>
    internal class ScheduleHierarchyEntityManager : MainDBEntityManager<ScheduleHierarchy>, IScheduleTreeHierarchyEntityManager
    {
        static string hierarchyTable = nameof(ScheduleHierarchy);
        static string hierarchyItemParentId = nameof(ScheduleHierarchy.ParentId);
        static string metadataIdName = nameof(ScheduleHierarchy.MetadataId);

        static readonly Type meType = typeof(ScheduleHierarchy);
        static readonly string tableName = meType.Name;
        static readonly string idPropertyName = nameof(IBaseAsset.Id);
        static string titleName = nameof(IBaseAssetHierarchy.Title);
        static string metadataTable = nameof(ScheduleHierarchyItemMetadata);

        /// <summary>
        /// The sort table name joins the two type names, giving ScheduleHierarchySortOrder.
        /// </summary>
        static readonly string sortOrderTableName = typeof(ScheduleHierarchy).Name + typeof(SortOrder).Name;
        static readonly string sortOrderIdPropertyName = nameof(IBaseAsset.Id);
        static readonly string sortOrderSiblingIdPropertyName = nameof(SortOrder.PreviousSiblingId);

        public ScheduleHierarchyEntityManager(PrineRo.Base.DB.IMainDBSession session) : base(session)
        {
        }

        public List<ScheduleHierarchy> GetByParentId(Guid parentId)
        {
            var result =
                Session.Query.Get<ScheduleHierarchy>(Session.Connection, $"{GetSelectQuery()} WHERE {hierarchyItemParentId} = '{parentId}'");

            return result?.ToList();
        }

        public ScheduleHierarchy GetFirstByMetadataId(Guid metadataId)
        {
            var result =
                Session.Query.Get<ScheduleHierarchy>(Session.Connection, $"{GetSelectQuery()} WHERE {metadataIdName} = '{metadataId}'");

            // Several items may share a metadata id; only the first returned is used, or null.
            return result?.FirstOrDefault();
        }

        public string GetHierarchyItemPath(Guid id)
        {
            throw new NotImplementedException();
        }

        public string GetHierarchyItemPathByInfoId(Guid id)
        {
            throw new NotImplementedException();
        }

        public ScheduleHierarchy GetFirstChildWithTheSameName(Guid parentId, string titleToFind)
        {
            // Titles are matched case-insensitively with quotes doubled, so "Daily" and "daily"
            // collide under one parent.
            return Session.Query.GetFirstOrDefault<ScheduleHierarchy>(Session.Connection,
                $"{GetSelectQuery()} WHERE {hierarchyItemParentId} = '{parentId}' AND {titleName} = '{titleToFind.EscapeSingleQuote()}' COLLATE NOCASE LIMIT 1");
        }

        public List<AssetTitleInfo> GetAssetsTitleInfos()
        {
            // The left join keeps metadata without an info row, where IsDeleted comes back null;
            // only schedule and schedule-package items are listed.
            var result =
                Session.Query.Get<AssetTitleInfo>(Session.Connection,
                    $@"SELECT metadata.{idPropertyName}, metadata.{titleName}, info.{nameof(AssetTitleInfo.IsDeleted)} FROM {metadataTable} as metadata
LEFT JOIN {nameof(ScheduleInfo)} as info ON metadata.{idPropertyName} = info.{idPropertyName}
WHERE metadata.{nameof(ScheduleHierarchyItemMetadata.Type)} = {(int)HierarchyItemType.Schedule}
OR metadata.{nameof(ScheduleHierarchyItemMetadata.Type)} = {(int)HierarchyItemType.SchedulePackage}");

            return result?.ToList();
        }

        private string GetSelectQuery()
        {
            // Builds on the registered SELECT_ALL command for the hierarchy table, so WHERE
            // clauses are appended to it.
            return CommandRegistry.Instance.GetCommand(hierarchyTable, PrineRo.Base.DB.CommandType.SELECT_ALL);
        }
    }
}

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Extentions;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.Base;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Cases;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.Managers.EntityManagers
{
	/// <summary>
	/// Provides basic entity management for Project Hierarchy Entity
	/// </summary>
	/// <seealso cref="PrineRo.DB.Manager.Managers.Base.MainDBEntityManager{PrineRo.Entities.FlowTreeHierarchyItem}" />
	/// <seealso cref="PrineRo.DB.Manager.Interfaces.EntityManagers.IFlowTreeHierarchyEntityManager" />
	internal class FlowTreeHierarchyEntityManager : MainDBEntityManager<FlowTreeHierarchyItem>,
													IFlowTreeHierarchyEntityManager
	{
		#region Private Static Fields

		/// <summary>
		/// These three tokens are plain-text placeholders. The queries swap them out with
		/// string.Replace rather than binding them as parameters. Each token therefore must not
		/// appear anywhere else in a query template.
		/// </summary>
		private static string AncestorId = "@AncestorId";
		private static string AncestorType = "@AncestorType";
		private static string IdVar = "@Id";
		private static String FlowInfoName = "FlowInfo";
		private static String MetadataTable = nameof(HierarchyItemMetadata);
		private static String SortOrderTable = nameof(FlowTreeHierarchyItemSortOrder);
		private static String PreviousSiblingId = nameof(FlowTreeHierarchyItemSortOrder.PreviousSiblingId);
		#region FlowTreeHierarchyItem
		private static String FlowTreeHierarchyTable = nameof(FlowTreeHierarchyItem);
		private static String FlowTreeHierarchyItemId = nameof(FlowTreeHierarchyItem.Id);
		private static String FlowTreeHierarchyItemParentId = nameof(FlowTreeHierarchyItem.ParentId);
		private static String FlowTreeHierarchyItemMetadataId = nameof(FlowTreeHierarchyItem.MetadataId);
		private static String FlowTreeHierarchyItemDateCreation = nameof(FlowTreeHierarchyItem.DateCreation);
		private static String FlowTreeHierarchyItemDateModify = nameof(FlowTreeHierarchyItem.DateModify);
		private static String FlowTreeHierarchyItemIsReferenced = nameof(FlowTreeHierarchyItem.IsReferenced);
		#endregion

		#region HierarchyItemMetadata
		private static String HierarchyItemMetadataId = nameof(HierarchyItemMetadata.Id);
		private static String HierarchyItemMetadataType = nameof(HierarchyItemMetadata.Type);
		private static String HierarchyItemMetadataTitle = nameof(HierarchyItemMetadata.Title);

		#endregion
		/// <summary>
		/// Walks upward from the starting id through ParentId links. The outer filter keeps only
		/// rows whose metadata Type equals the requested ancestor type. The starting id is wrapped
		/// in quotes here, so the value substituted for it must be the bare id text.
		/// </summary>
		private static string GetAncestorQueryByType =
						$"SELECT {FlowTreeHierarchyItemId}," +
						$"{FlowTreeHierarchyItemParentId}," +
						$"{FlowTreeHierarchyItemMetadataId}," +
						$"{FlowTreeHierarchyItemDateCreation}," +
						$"{FlowTreeHierarchyItemDateModify}," +
						$"{FlowTreeHierarchyItemIsReferenced} " +
						$"FROM( " +
						$"WITH RECURSIVE [temp_tree] AS (" +
						$"\tSELECT p.{FlowTreeHierarchyItemId},p.{FlowTreeHierarchyItemParentId},p.{FlowTreeHierarchyItemMetadataId},p.{FlowTreeHierarchyItemDateCreation},p.{FlowTreeHierarchyItemDateModify},p.{FlowTreeHierarchyItemIsReferenced},h.{HierarchyItemMetadataType},h.{HierarchyItemMetadataTitle}" +
						$"\tFROM [{FlowTreeHierarchyTable}] AS p " +
						$"\t\tJOIN [{MetadataTable}] AS h ON h.{HierarchyItemMetadataId}=p.{FlowTreeHierarchyItemMetadataId} " +
						$"WHERE p.{FlowTreeHierarchyItemId}='{AncestorId}'" +
						$"\tUNION ALL" +

						$"\tSELECT p.{FlowTreeHierarchyItemId},p.{FlowTreeHierarchyItemParentId},p.{FlowTreeHierarchyItemMetadataId},p.{FlowTreeHierarchyItemDateCreation},p.{FlowTreeHierarchyItemDateModify},p.{FlowTreeHierarchyItemIsReferenced},h.{HierarchyItemMetadataType},h.{HierarchyItemMetadataTitle}" +
						$"\tFROM [{FlowTreeHierarchyTable}] AS p " +
						$"\t\tJOIN [{MetadataTable}] AS h ON h.{HierarchyItemMetadataId}=p.{FlowTreeHierarchyItemMetadataId}" +
						$"\t\tJOIN [temp_tree] AS t ON (p.{FlowTreeHierarchyItemId} = t.{FlowTreeHierarchyItemParentId})" +
						$") " +

						$"SELECT {FlowTreeHierarchyItemId},{FlowTreeHierarchyItemParentId},{FlowTreeHierarchyItemMetadataId},{FlowTreeHierarchyItemIsReferenced},{FlowTreeHierarchyItemDateCreation},{FlowTreeHierarchyItemDateModify},{HierarchyItemMetadataType},{HierarchyItemMetadataTitle} " +
						$"FROM [temp_tree] " +
						$"WHERE {HierarchyItemMetadataType}={AncestorType});";

		/// <summary>
		/// Returns the item and every ancestor up to the root. The recursion follows p.Id =
		/// t.ParentId. The inner join on the sort-order table drops any item that has no sort-order
		/// row.
		/// </summary>
		private static String GetAncestors =
							$"SELECT {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemId} AS hierarchyId, {FlowTreeHierarchyTable}.*, so.{PreviousSiblingId},\r\n" +
							$"            {MetadataTable}.{HierarchyItemMetadataTitle}, {MetadataTable}.{HierarchyItemMetadataType} \r\n" +
							$"    FROM [{FlowTreeHierarchyTable}]\r\n" +
							$"        JOIN {MetadataTable} \r\n" +
							$"            ON {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemMetadataId}={MetadataTable}.{HierarchyItemMetadataId}\r\n" +
							$"JOIN {SortOrderTable} as so ON so.Id == {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemId}\r\n" +
							$"\tWHERE hierarchyId IN \r\n" +
							$"          ( WITH RECURSIVE[temp_tree] AS ( SELECT p0.{FlowTreeHierarchyItemId}, p0.{FlowTreeHierarchyItemParentId} FROM[{FlowTreeHierarchyTable}] AS p0\r\n" +
							$"            WHERE p0.{FlowTreeHierarchyItemId} = @Id\r\n" +
							$"            UNION ALL \r\n" +
							$"            SELECT p.{FlowTreeHierarchyItemId}, p.{FlowTreeHierarchyItemParentId} FROM [{FlowTreeHierarchyTable}] AS p JOIN[temp_tree] AS t ON(p.{FlowTreeHierarchyItemId} = t.{FlowTreeHierarchyItemParentId}) )\r\n" +
							$"            SELECT {FlowTreeHierarchyItemId} FROM[temp_tree] );";

		/// <summary>
		/// Same shape as GetAncestors, but the recursion runs downward (p.ParentId = t.Id), so the
		/// result is the item plus all descendants. Items without a sort-order row are left out
		/// here too.
		/// </summary>
		private static String getAllHeirsQuery = $"SELECT {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemId} AS hierarchyId, {FlowTreeHierarchyTable}.*, so.{PreviousSiblingId},\r\n" +
												$"            {MetadataTable}.{HierarchyItemMetadataTitle}, {MetadataTable}.{HierarchyItemMetadataType} \r\n" +
												$"    FROM [{FlowTreeHierarchyTable}]\r\n" +
												$"        JOIN {MetadataTable} \r\n" +
												$"            ON {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemMetadataId}={MetadataTable}.{HierarchyItemMetadataId}\r\n" +
												$"JOIN {SortOrderTable} as so ON so.Id == {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemId}\r\n" +
												$"\tWHERE hierarchyId IN \r\n" +
												$"          ( WITH RECURSIVE[temp_tree] AS ( SELECT p0.{FlowTreeHierarchyItemId}, p0.{FlowTreeHierarchyItemParentId} FROM[{FlowTreeHierarchyTable}] AS p0\r\n" +
												$"            WHERE p0.{FlowTreeHierarchyItemId} = @Id\r\n" +
												$"            UNION ALL \r\n" +
												$"            SELECT p.{FlowTreeHierarchyItemId}, p.{FlowTreeHierarchyItemParentId} FROM [{FlowTreeHierarchyTable}] AS p JOIN[temp_tree] AS t ON(p.{FlowTreeHierarchyItemParentId} = t.{FlowTreeHierarchyItemId}) )\r\n" +
												$"            SELECT {FlowTreeHierarchyItemId} FROM[temp_tree] );";

		/// <summary>
		/// The LEFT JOIN pairs each folder with its children. A NULL child ParentId means the
		/// folder has no child at all, whether folder or flow.
		/// </summary>
		private static String GetEmptyFoldersQuery =
					$"SELECT * FROM [{FlowTreeHierarchyTable}] i JOIN [{MetadataTable}] m ON i.{FlowTreeHierarchyItemMetadataId}=m.{HierarchyItemMetadataId}\r\n" +
					$"LEFT JOIN [{FlowTreeHierarchyTable}] hi ON i.{FlowTreeHierarchyItemId}=hi.{FlowTreeHierarchyItemParentId} " +
					$"WHERE m.{HierarchyItemMetadataType}=={(Int32)EnumAssetHierarchyType.Folder} " +
					$"AND hi.{FlowTreeHierarchyItemParentId} IS NULL ";

		/// <summary>
		/// level 0 is the item itself and grows toward the root. Ordering by level descending puts
		/// the root first. For a flow under Root/Tests, level 0 is the flow, 1 is Tests and 2 is
		/// Root, which gives "Root &gt; Tests &gt; flow". An unknown id yields no rows, and
		/// group_concat then returns NULL.
		/// </summary>
		private static string GetHierarchyPathById =
				$@"
WITH RECURSIVE path(level, name, parent) AS (
    SELECT 0, {MetadataTable}.{HierarchyItemMetadataTitle}, {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemParentId}
    FROM {FlowTreeHierarchyTable}
    JOIN {MetadataTable} ON {MetadataTable}.Id = {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemMetadataId}
    WHERE {FlowTreeHierarchyTable}.Id = {IdVar}
    UNION ALL
    SELECT path.level + 1,
           {MetadataTable}.{HierarchyItemMetadataTitle},
           {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemParentId}
    FROM {FlowTreeHierarchyTable}
    JOIN {MetadataTable} ON {MetadataTable}.Id = {FlowTreeHierarchyTable}.{FlowTreeHierarchyItemMetadataId}
    JOIN path ON {FlowTreeHierarchyTable}.Id = path.parent
),
path_from_root AS (
    SELECT name
    FROM path
    ORDER BY level DESC
)
SELECT group_concat(name, ' > ')
FROM path_from_root;";

		#endregion Private Static Fields

		#region Public Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="FlowTreeHierarchyEntityManager"/> class.
		/// </summary>
		/// <param name="session">The session.</param>
		public FlowTreeHierarchyEntityManager(IMainDBSession session) : base(session)
		{
		}

		#endregion Public Constructors

		#region Public Methods

		/// <summary>
		/// Gets the by metadata identifier.
		/// </summary>
		/// <param name="metadataId">The metadata identifier.</param>
		/// <returns></returns>
		public List<FlowTreeHierarchyItem> GetByMetadataId(Guid metadataId)
		{
			var result = Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection,
				$"{GetSelectQuery()} WHERE {FlowTreeHierarchyItemMetadataId} = '{metadataId}'");

			return result?.ToList();
		}

		/// <summary>
		/// An empty list produces "in ()". SQLite accepts that and matches no rows.
		/// </summary>
		public List<FlowTreeHierarchyItem> GetByMetadataIds(List<Guid> metadataIds)
		{
			string qustr = string.Join(", ", metadataIds.Select(e => $"'{e}'"));
			var result = Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection,
				$"{GetSelectQuery()} WHERE {FlowTreeHierarchyItemMetadataId} in ({qustr})");

			return result?.ToList();
		}

		public List<FlowTreeHierarchyItem> GetByParentId(Guid parentId)
		{
			var result = Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection,
				$"{GetSelectQuery()} WHERE {FlowTreeHierarchyItemParentId} = '{parentId}'");

			return result?.ToList();
		}

		/// <summary>
		/// Gets the first by metadata identifier.
		/// </summary>
		/// <param name="metadataId">The metadata identifier.</param>
		/// <returns></returns>
		public FlowTreeHierarchyItem GetFirstByMetadataId(Guid metadataId)
		{
			var result = Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection,
											$"{GetSelectQuery()} WHERE {FlowTreeHierarchyItemMetadataId} = '{metadataId}'");

			return result?.FirstOrDefault();
		}

		/// <summary>
		/// Gets the ancestor.
		/// </summary>
		/// <param name="asset">The asset.</param>
		/// <param name="ancestorType">Type of the ancestor.</param>
		/// <returns></returns>
		public FlowTreeHierarchyItem GetAncestor(FlowTreeHierarchyItem asset, EnumAssetHierarchyType ancestorType)
		{
			// The search starts at the parent, so the asset itself is never returned even when it
			// has the requested type. A root asset with a null ParentId substitutes an empty
			// string and finds nothing.
			var query = GetAncestorQueryByType
										.Replace(AncestorId, asset.ParentId.ToString())
										.Replace(AncestorType, ((int)ancestorType).ToString());

			var result = Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection, query);

			return result?.FirstOrDefault();
		}

		/// <summary>
		/// Gets the item and his descendants.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <returns></returns>
		public List<FlowTreeHierarchyItem> GetItemAndHisDescendants(Guid id)
		{
			// ToRowValue supplies the literal for @Id, since this template leaves the placeholder
			// unquoted.
			var query = getAllHeirsQuery.Replace(IdVar, id.ToRowValue());
			// Unlike the other lookups, the result here is not null-checked before ToList.
			return Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection, query).ToList();
		}

		/// <summary>
		/// Get item and his ancestors up to root.
		/// </summary>
		/// <param name="id">The identifier.</param>
		public List<FlowTreeHierarchyItem> GetItemAndHisAncestorsUpToRoot(Guid id)
		{
			var query = GetAncestors.Replace(IdVar, id.ToRowValue());
			return Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection, query).ToList();
		}

		#endregion Public Methods

		#region Private Methods

		private string GetSelectQuery()
		{
			return CommandRegistry.Instance.GetCommand(FlowTreeHierarchyTable, CommandType.Select);
		}

		/// <summary>
		/// Deletes the item and child item
		/// </summary>
		/// <param name="items">The items.</param>
		/// <returns></returns>
		public List<ItemMapperEntity> DeleteItemAndChilds(IReadOnlyList<FlowTreeHierarchyItem> items)
		{
			// Each id is quoted and joined into the @Range placeholder of the registered delete
			// command. An empty list gives an empty range.
			string qustr = string.Join(", ", items.Select(e => $"'{e.Id}'"));
			string queryText = CommandRegistry.Instance.GetCommand(FlowTreeHierarchyTable, CommandType.DeleteHierarchyWithRange).Replace("@Range", qustr ?? "");

			var result = Session.Query.Get<ItemMapperEntity>(Session.Connection, queryText);
			// Callers always get a list, which is empty when the query returns nothing.
			return result?.ToList() ?? new List<ItemMapperEntity>();
		}

		#endregion Private Methods

		#region Public Methods

		/// <summary>
		/// Gets the empty folders.
		/// </summary>
		/// <returns></returns>
		public List<FlowTreeHierarchyItem> GetEmptyFolders()
		{
			var result = Session.Query.Get<FlowTreeHierarchyItem>(Session.Connection, GetEmptyFoldersQuery);
			return result?.ToList();
		}

		/// <summary>
		/// Gets the assets title infos.
		/// </summary>
		/// <returns></returns>
		public List<AssetTitleInfo> GetAssetsTitleInfos()
		{
			// The LEFT JOIN keeps assets that have no FlowInfo row, and IsDeleted is then NULL.
			// Only metadata rows of type Asset are returned.
			var result = Session.Query.Get<AssetTitleInfo>(Session.Connection, $@"SELECT metadata.{FlowTreeHierarchyItemId}, metadata.{HierarchyItemMetadataTitle}, flowInfo.{nameof(FlowInfo.IsDeleted)} FROM {MetadataTable} as metadata
LEFT JOIN {FlowInfoName} as flowInfo ON metadata.{FlowTreeHierarchyItemId} = {FlowInfoName}.{FlowTreeHierarchyItemId}
WHERE metadata.{HierarchyItemMetadataType} = {(int)EnumAssetHierarchyType.Asset}");
			return result?.ToList();
		}

		public string GetHierarchyItemPath(Guid id)
		{
			var query = GetHierarchyPathById
										.Replace(IdVar, id.ToRowValue());

			// Runs inside the session transaction, so uncommitted renames and moves are reflected
			// in the path.
			return Session.Query.ExecuteScalar<string>(Session.Connection, query, null, Session.Transaction);
		}

		public string GetHierarchyItemPathByInfoId(Guid id)
		{
			var item = this.GetFirstByMetadataId(id);
			// A metadata id with no tree item still gets a display value: the bare metadata title,
			// or null if that is missing too.
			if (item == null)
				return Session.Query.Get<HierarchyItemMetadata>(Session.Connection, id).FirstOrDefault()?.Title;

			var query = GetHierarchyPathById
										.Replace(IdVar, item.Id.ToRowValue());

			return Session.Query.ExecuteScalar<string>(Session.Connection, query, null, Session.Transaction);
		}

		public FlowTreeHierarchyItem GetFirstChildWithTheSameName(Guid parentId, string titleToFind)
		{
			// COLLATE NOCASE makes the sibling name check case-insensitive, so "Login" and "login"
			// collide. The title is passed through EscapeSingleQuote because it sits inside a
			// quoted literal.
			return Session.Query.GetFirstOrDefault<FlowTreeHierarchyItem>(Session.Connection, $"{GetSelectQuery()} WHERE {FlowTreeHierarchyItemParentId} = '{parentId}' AND {HierarchyItemMetadataTitle} = '{titleToFind.EscapeSingleQuote()}' COLLATE NOCASE LIMIT 1");
		}

		#endregion Public Methods
	}
}

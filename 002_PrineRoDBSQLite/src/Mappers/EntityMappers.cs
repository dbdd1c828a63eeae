namespace PrineRo.DB.SQLite.Mappers
{
    using System.Linq;
    
    
    /// <summary>
    /// Mapper for Active Directory user and group role owners; the table name is the entity type
    /// name.
    /// </summary>
    internal sealed class ActiveDirectoryRoleOwnerEntityMapper<T> : PrineRo.DB.SQLite.Mappers.Base.SoftDeletableEntityMapper<T>
        where T : PrineRo.Entities.Users.ActiveDirectory.Roles.BaseActiveDirectoryRoleOwner
    {
        
        private static readonly string roleOwner = typeof(T).Name;
        
        private const string userActivityInfo = "UserActivityInfo";
        
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            // DateLastActive comes from the joined UserActivityInfo table, so it is never written
            // to the role-owner table.
            return base.GetSaveParameters().Except(new[] {"DateLastActive"}).ToList();
        }
        
        protected override string GetSelectQueryInternal()
        {
            // LEFT JOIN keeps role owners with no activity row; DateLastActive is then null.
            return ((((("SELECT " + PrineRo.DB.SQLite.Mappers.ActiveDirectoryRoleOwnerEntityMapper<T>.roleOwner) 
                        + ".*, UserActivityInfo.DateLastActive FROM ") + PrineRo.DB.SQLite.Mappers.ActiveDirectoryRoleOwnerEntityMapper<T>.roleOwner) 
                        + " \r\n                        LEFT JOIN UserActivityInfo ON ") + PrineRo.DB.SQLite.Mappers.ActiveDirectoryRoleOwnerEntityMapper<T>.roleOwner) 
                        + ".Id=UserActivityInfo.UserId";
        }
    }
    
    
    /// <summary>
    /// Shared mapper for folder trees. Each node row references a metadata row through MetadataId
    /// and has a sort-order row with the same Id; table names are taken from the generic type
    /// names.
    /// </summary>
    internal abstract class BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata> : PrineRo.DB.SQLite.Mappers.Base.EntityMapper<TAsset>
        where TAsset : PrineRo.Entities.BaseAsset, PrineRo.Entities.IMetadataAssetHierarchy
        where TSortOrder : PrineRo.Entities.SortOrder
        where THierarchyMetadata : PrineRo.Entities.BaseAsset
    {
        
        /// <summary>
        /// Type.Name is never null, so the fallback never applies.
        /// </summary>
        protected static string sortOrderTableName = typeof(TSortOrder).Name ?? "";
        
        protected static string metadataTable = typeof(THierarchyMetadata).Name;
        
        protected static string hierarchyTable = typeof(TAsset).Name;
        
        protected static string parentIdName = "ParentId";
        
        protected static string metadataIdName = "MetadataId";
        
        protected static string idName = "Id";
        
        protected static string idSOName = "Id";
        
        /// <summary>
        /// SQL template for deleting a subtree; {0} is filled with the root condition, so a literal
        /// brace anywhere else in this text would break string.Format. It copies the root and every
        /// descendant reached through ParentId into a temp table, deletes those rows from the
        /// hierarchy table, then removes sort-order rows left with no matching hierarchy row. It
        /// returns each deleted row with its metadata Type and drops the temp table last. The
        /// metadata rows themselves are not deleted here; the caller gets their ids and types from
        /// the final SELECT.
        /// </summary>
        private static string deletePartOfTree = "\r\n                CREATE TEMP TABLE _TempTable(Id uniqueidentifier PRIMARY KEY, ParentId uniqueidentifier, MetadataId uniqueidentifier);\r\n \r\n                WITH RECURSIVE[temp_tree] AS \r\n                ( SELECT p0."
            + idName + ", p0." + parentIdName + ", p0." + metadataIdName + " FROM[" + hierarchyTable + "] AS p0 WHERE p0." + idName
            + "{0}\r\n                UNION  SELECT p." + idName + ", p." + parentIdName + ", p." + metadataIdName + " FROM[" + hierarchyTable
            + "] \r\n                  AS p JOIN[temp_tree] AS t ON(p." + parentIdName + " = t." + idName
            + ")) \r\n                INSERT INTO _TempTable SELECT * FROM temp_tree;\r\n\r\n                DELETE FROM [" + hierarchyTable + "] WHERE " + idName + " IN (SELECT " + idName
            + " FROM _TempTable);\r\n                DELETE FROM [" + sortOrderTableName + "] WHERE " + idSOName + " IN\r\n                (SELECT so." + idSOName
            + " FROM [" + sortOrderTableName + "] AS so LEFT JOIN [" + hierarchyTable + "] AS h ON so." + idSOName + " = h." + idName + " WHERE h." + idName
            + " IS NULL);\r\n                SELECT _TempTable.*, " + metadataTable + ".Type FROM _TempTable  \r\n                JOIN " + metadataTable
            + " \r\n                ON _TempTable.MetadataId=" + metadataTable + ".Id;\r\n\r\n                DROP TABLE _TempTable;";
        
        private static readonly string deletePartOfTreeOne = string.Format(deletePartOfTree, " = @Id");
        
        private static readonly string deletePartOfTreeMany = string.Format(deletePartOfTree, " IN (@Range)");
        
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            System.Reflection.PropertyInfo[] properties = typeof(TAsset).GetProperties();
            System.Collections.Generic.IEnumerable<string> propsOfMetadata = typeof(THierarchyMetadata).GetProperties().Select(property => property.Name);
            // Columns written on save are the hierarchy type's own properties, minus those it
            // shares with the metadata type (except Id, which stays as the key).
            // PreviousSiblingId, Type, Title and Description are also dropped, since they come
            // from the joined metadata and sort-order tables. For example, if the asset has Id,
            // ParentId, MetadataId, Title and the metadata has Id, Title, Type, the result is Id,
            // ParentId, MetadataId.
            return properties.Select(property => property.Name).Except(propsOfMetadata.Except(new[] {
                            "Id"})).Except(new[] {
                            "PreviousSiblingId",
                            "Type",
                            "Title",
                            "Description"}).ToList();
        }
        
        /// <summary>
        /// Inner joins to both the metadata and the sort-order table, so a hierarchy row missing
        /// either one is left out of every select built on this text.
        /// </summary>
        protected override string GetSelectQueryInternal()
        {
            return "SELECT " + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.hierarchyTable
                        + ".*, \r\n                                " + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.metadataTable
                        + ".Title, \r\n                                " + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.metadataTable
                        + ".Description, \r\n                                " + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.metadataTable
                        + ".Type, \r\n                                " + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.sortOrderTableName
                        + ".PreviousSiblingId AS PreviousSiblingId \r\n                        FROM  " + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.hierarchyTable
                        + " \r\n                        JOIN " + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.metadataTable
                        + " \r\n                            ON " + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.hierarchyTable
                        + ".MetadataId=" + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.metadataTable
                        + ".Id\r\n                        JOIN " + typeof(TSortOrder).Name
                        + "\r\n                            ON " + PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.hierarchyTable
                        + ".Id=" + typeof(TSortOrder).Name + ".Id";
        }
        
        /// <summary>
        /// Delete removes the whole subtree under the given node, not just that node.
        /// </summary>
        public override string GetDeleteQuery(PrineRo.Base.DB.IQueryAdapter adapter)
        {
            return PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.deletePartOfTreeOne;
        }

        public override string GetDeleteRangeQuery(PrineRo.Base.DB.IQueryAdapter adapter)
        {
            return PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<TAsset, TSortOrder, THierarchyMetadata>.deletePartOfTreeMany;
        }
    }
    
    
    internal class ImageCollectionInfoMapper : PrineRo.DB.SQLite.Mappers.Base.SoftDeletableEntityMapper<PrineRo.Entities.Collection.ImageCollectionInfo>
    {
        
        private const string collection = "ImageCollectionInfo";
        
        private const string hierarchyMetadata = "HierarchyItemMetadata";
        
        /// <summary>
        /// Title, Description and Type live in HierarchyItemMetadata, and Items is not a column, so
        /// none of these are written to ImageCollectionInfo.
        /// </summary>
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            return base.GetSaveParameters().Except(new[] {
                        "Title",
                        "Description",
                        "Type",
                        "Items"}).ToList();
        }
        
        protected override string GetSelectQueryInternal()
        {
            // Inner join on the same Id: a collection without a metadata row is not returned.
            return "SELECT ImageCollectionInfo.*, HierarchyItemMetadata.Type, HierarchyItemMetadata.Title, HierarchyItemMetadata." +
                "Description FROM  ImageCollectionInfo JOIN HierarchyItemMetadata ON ImageCollectionInfo.Id=HierarchyItemMetad" +
                "ata.Id";
        }
    }
    
    
    internal sealed class SubFlowInfoEntityMapper : PrineRo.DB.SQLite.Mappers.Base.SoftDeletableEntityMapper<PrineRo.Entities.CustomBlocks.SubFlowInfo>
    {
        
        private const string subFlow = "SubFlowInfo";
        
        private const string hierarchyMetadata = "HierarchyItemMetadata";
        
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            // FlowProperties is kept out of the SubFlowInfo columns along with the metadata
            // fields.
            return base.GetSaveParameters().Except(new[] {
                        "Title",
                        "Description",
                        "Type",
                        "FlowProperties"}).ToList();
        }
        
        protected override string GetSelectQueryInternal()
        {
            // Metadata shares the sub-flow's Id; an inner join drops sub-flows that have no
            // metadata row.
            return "SELECT SubFlowInfo.*, HierarchyItemMetadata.Type, HierarchyItemMetadata.Title, HierarchyItemMetadata.D" +
                "escription FROM  SubFlowInfo JOIN HierarchyItemMetadata ON SubFlowInfo.Id=Hierarchy" +
                "ItemMetadata.Id";
        }
    }
    
    
    internal class DataFileInfoMapper : PrineRo.DB.SQLite.Mappers.Base.SoftDeletableEntityMapper<PrineRo.Entities.DataFiles.DataFileInfo>
    {
        
        private const string dataFile = "DataFileInfo";
        
        private const string hierarchyMetadata = "HierarchyItemMetadata";
        
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            return base.GetSaveParameters().Except(new[] {
                        "Title",
                        "Description",
                        "Type"}).ToList();
        }

        protected override string GetSelectQueryInternal()
        {
            // An inner join on a shared Id, as with the other metadata-backed assets.
            return "SELECT DataFileInfo.*, HierarchyItemMetadata.Type, HierarchyItemMetadata.Title, HierarchyItemMetadata" +
                ".Description FROM  DataFileInfo JOIN HierarchyItemMetadata ON DataFileInfo.Id=Hier" +
                "archyItemMetadata.Id";
        }
    }
    
    
    internal sealed class DashboardHierarchyItemMapper : PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<PrineRo.Entities.Dashboards.DashboardHierarchyItem, PrineRo.Entities.DashboardHierarchyItemSortOrder, PrineRo.Entities.Dashboards.DashboardHierarchyItemMetadata>
    {
        
    }
    
    
    internal class FlowchartInfoMapper : PrineRo.DB.SQLite.Mappers.Base.EntityMapper<PrineRo.Entities.Flowchart>
    {
        
        /// <summary>
        /// Building blocks and flow properties are not columns of the Flowchart table.
        /// </summary>
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            return base.GetSaveParameters().Except(new[] {
                        "BuildingBlocks",
                        "FlowProperties"}).ToList();
        }
    }
    
    
    internal class FlowpropertyInfoMapper : PrineRo.DB.SQLite.Mappers.Base.EntityMapper<PrineRo.Entities.FlowPropertyInfo>
    {
        
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            return base.GetSaveParameters().Except(new[] {
                        "Value",
                        "ConnectedTo"}).ToList();
        }
    }
    
    
    internal class AuditLogItemMapper : PrineRo.DB.SQLite.Mappers.Base.EntityMapper<PrineRo.Entities.Audit.AuditLogItem>
    {
        
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            // EditorName is not saved in the audit log row.
            return base.GetSaveParameters().Except(new[] {
                        "EditorName"}).ToList();
        }
    }
    
    
    internal class LCodeCSharpEntityMapper : PrineRo.DB.SQLite.Mappers.Base.EntityMapper<PrineRo.Entities.LValues.LCodeCSharpEntity>
    {
        
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            return base.GetSaveParameters().Except(new[] {
                        "References"}).ToList();
        }
    }
    
    
    internal class LImageCollectionEntityMapper : PrineRo.DB.SQLite.Mappers.Base.EntityMapper<PrineRo.Entities.LValues.LImageCollectionEntity>
    {
        
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            return base.GetSaveParameters().Except(new[] {
                        "Items"}).ToList();
        }
    }
    
    
    internal class ReportHierarchyMapper : PrineRo.DB.SQLite.Mappers.BaseHierarchyItemMapper<PrineRo.Entities.Reports.ReportHierarchy, PrineRo.Entities.ReportHierarchySortOrder, PrineRo.Entities.Reports.ReportHierarchyItemMetadata>
    {
    }
    
    
    /// <summary>
    /// Uses the same columns and select as ReportInfo.
    /// </summary>
    internal class ReportFullInfoMapper : PrineRo.DB.SQLite.Mappers.ReportInfoMapper
    {
    }
    
    
    internal class ReportInfoMapper : PrineRo.DB.SQLite.Mappers.Base.SoftDeletableEntityMapper<PrineRo.Entities.Reports.ReportInfo>
    {
        
        private const string reportInfo = "ReportInfo";
        
        private const string metadata = "ReportHierarchyItemMetadata";
        
        public override System.Collections.Generic.List<string> GetSaveParameters()
        {
            // Metadata fields, tree position and the two dates are excluded from what is written
            // to ReportInfo.
            return base.GetSaveParameters().Except(new[] {
                        "Title",
                        "Type",
                        "Description",
                        "ParentId",
                        "PreviousSiblingId",
                        "DateModify",
                        "DateCreation"}).ToList();
        }
        
        protected override string GetSelectQueryInternal()
        {
            // LEFT JOIN, unlike the other assets, keeps reports with no metadata row; Type, Title
            // and Description are then null.
            return "SELECT ReportInfo.*, \r\n                        ReportHierarchyItemMetadata.Type, \r\n                        " +
                "ReportHierarchyItemMetadata.Title, \r\n                        ReportHierarchyItemMetada" +
                "ta.Description FROM  ReportInfo \r\n                        LEFT JOIN ReportHierarchy" +
                "ItemMetadata ON ReportInfo.Id=ReportHierarchyItemMetadata.Id";
        }
    }
}

using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Environments;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.SQLite.Mappers.Environment
{
    /// <summary>
    /// Environment tree nodes also carry the IsDisabled flag from EnvironmentInfo and the
    /// ConnectionType from metadata.
    /// </summary>
    internal class EnvironmentHierarchyMapper : BaseHierarchyItemMapper<EnvironmentHierarchy, EnvironmentHierarchySortOrder, EnvironmentHierarchyItemMetadata>
	{
        private static readonly string infoTableName = "EnvironmentInfo";
        private static readonly string isDisabledName = "IsDisabled";

		public override List<string> GetSaveParameters()
		{
			// IsDisabled and ConnectionType are read through joins, so they are excluded from the
			// hierarchy row's save columns.
			return base.GetSaveParameters().Except(new[] { isDisabledName, "ConnectionType" }).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			// The inner JOIN on the sort-order table hides nodes that have no sort row. The LEFT
			// JOIN on EnvironmentInfo keeps nodes without info, and IsDisabled is then NULL.
			return $@"SELECT {hierarchyTable}.*, 
                                {infoTableName}.{isDisabledName},
                                {metadataTable}.Title, 
                                {metadataTable}.Description, 
                                {metadataTable}.Type, 
                                {metadataTable}.ConnectionType, 
                                {sortOrderTableName}.PreviousSiblingId AS PreviousSiblingId 
                        FROM  {hierarchyTable} 
                        JOIN {metadataTable} 
                            ON {hierarchyTable}.MetadataId={metadataTable}.Id
                        JOIN {nameof(EnvironmentHierarchySortOrder)}
                            ON {hierarchyTable}.Id={nameof(EnvironmentHierarchySortOrder)}.Id
                        LEFT JOIN {infoTableName} ON {nameof(EnvironmentHierarchy)}.MetadataId={infoTableName}.Id";
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Environments;

namespace PrineRo.DB.SQLite.Mappers.Environment
{
	/// <summary>
	/// This mapper reads the base environment row with its metadata fields.
	/// </summary>
	internal class EnvironmentInfoMapper : SoftDeletableEntityMapper<EnvironmentInfo>
	{
		public override List<string> GetSaveParameters()
		{
			var properties = typeof(EnvironmentInfo).GetProperties();
			var baseAssetPropertiesNames = typeof(BaseAsset).GetProperties().Select(property => property.Name);
			// The exclusion list skips IsDeleted and IsDisabled, so both stay among the saved
			// EnvironmentInfo columns even though EnvironmentHierarchy also declares them.
			var environmentHierarchyNames = typeof(EnvironmentHierarchy).GetProperties().Select(property => property.Name).Except(new[] { "IsDeleted", "IsDisabled" });
			var extraProps = properties.Select(property => property.Name).Except(environmentHierarchyNames);
			return baseAssetPropertiesNames.Union(extraProps).Except(new[] { "PreviousSiblingId" }).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			return $"SELECT {typeof(EnvironmentInfo).Name}.*, metadata.Type, metadata.Description, metadata.Title, metadata.ConnectionType " +
				$"FROM {typeof(EnvironmentInfo).Name} " +
				$"JOIN {typeof(EnvironmentHierarchyItemMetadata).Name} as metadata ON {typeof(EnvironmentInfo).Name}.Id=metadata.Id";
		}
	}
}

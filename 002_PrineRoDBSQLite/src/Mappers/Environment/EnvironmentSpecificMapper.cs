using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities;
using PrineRo.Entities.Environments;

namespace PrineRo.DB.SQLite.Mappers.Environment
{
	/// <summary>
	/// The base mapper for concrete environment kinds. Each kind's table shares its Id with
	/// EnvironmentInfo and with the metadata row.
	/// </summary>
	internal class EnvironmentSpecificMapper<T> : SoftDeletableEntityMapper<T>
		where T : EnvironmentInfo
	{
		protected static Type type = typeof(T);
		protected static Type baseAssetType = typeof(BaseAsset);
		protected static Type environmentInfoType = typeof(EnvironmentInfo);
		protected static Type metadata = typeof(EnvironmentHierarchyItemMetadata);

		protected static string namePreviousSiblingId = "PreviousSiblingId";

		public override List<string> GetSaveParameters()
		{
			var properties = type.GetProperties();
			var baseAssetPropertiesNames = baseAssetType.GetProperties().Select(property => property.Name);
			// Only the properties a subtype adds beyond EnvironmentInfo are saved, plus the
			// BaseAsset columns. IsDeleted is kept for the soft-delete update.
			var environmentInfoNames = environmentInfoType.GetProperties().Select(property => property.Name).Except(new[] { "IsDeleted" });
			var extraProps = properties.Select(property => property.Name).Except(environmentInfoNames);
			return baseAssetPropertiesNames.Union(extraProps).Except(new[] { namePreviousSiblingId }).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			// The LEFT JOIN keeps an environment that has no hierarchy row, and its dates are then
			// NULL.
			return $"SELECT {type.Name}.*, metadata.Type, metadata.Description, metadata.Title, {environmentInfoType.Name}.IsDisabled, hierarchy.DateCreation, hierarchy.DateModify \r\n" +
				$"                FROM {type.Name} \r\n" +
				$"                JOIN {environmentInfoType.Name} ON {environmentInfoType.Name}.Id={type.Name}.Id \r\n" +
				$"                JOIN {metadata.Name} as metadata ON {environmentInfoType.Name}.Id=metadata.Id\r\n" +
				$"                LEFT JOIN EnvironmentHierarchy as hierarchy ON hierarchy.MetadataId=EnvironmentInfo.Id";
		}
	}
}

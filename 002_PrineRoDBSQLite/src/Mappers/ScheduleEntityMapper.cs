using PrineRo.Entities;
using PrineRo.Entities.Schedules;
using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;

namespace PrineRo.DB.SQLite.Mappers
{
	internal class ScheduleEntityMapper : SoftDeletableEntityMapper<ScheduleInfo>
	{
		/// <summary>
		/// Saves the BaseAsset columns plus the ScheduleInfo properties that ScheduleHierarchy does
		/// not also declare. IsDeleted is kept out of the exclusion set, so it is still saved here.
		/// </summary>
		public override List<string> GetSaveParameters()
		{
			var properties = typeof(ScheduleInfo).GetProperties();
			var baseAssetPropertiesNames = typeof(BaseAsset).GetProperties().Select(property => property.Name);
			var scheduleHierarchyNames = typeof(ScheduleHierarchy).GetProperties().Select(property => property.Name).Except(new[] { "IsDeleted" });
			var extraProps = properties.Select(property => property.Name).Except(scheduleHierarchyNames);
			// Union removes duplicates, so a name found both on BaseAsset and on ScheduleInfo
			// appears only once in the column list.
			return baseAssetPropertiesNames.Union(extraProps).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			// LEFT JOIN keeps a schedule that has no hierarchy row, and its creation and modify
			// dates then read as NULL.
			return @"SELECT ScheduleInfo.*,
                    ScheduleHierarchyItemMetadata.Title, ScheduleHierarchyItemMetadata.Description,
                    ScheduleHierarchyItemMetadata.Type,
                    ScheduleHierarchy.DateCreation, ScheduleHierarchy.DateModify

                    FROM ScheduleInfo
                    JOIN ScheduleHierarchyItemMetadata ON ScheduleInfo.Id=ScheduleHierarchyItemMetadata.Id
                    LEFT JOIN ScheduleHierarchy ON ScheduleHierarchy.MetadataId=ScheduleInfo.Id";
		}
	}
}

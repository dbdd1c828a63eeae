using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities.Images;

namespace PrineRo.DB.SQLite.Mappers
{
	/// <summary>
	/// Images store title, description and type in the shared metadata table, which is joined on
	/// the same Id.
	/// </summary>
	internal class InteractiveImageMapper : SoftDeletableEntityMapper<InteractiveImageInfo>
	{
		private const string imageInfo = "InteractiveImageInfo";
		private const string hierarchyMetadata = "HierarchyItemMetadata";

		public override List<string> GetSaveParameters()
		{
			// Only the three metadata fields are excluded, so every other InteractiveImageInfo
			// property must exist as a column.
			return base.GetSaveParameters().Except(new[] { "Title", "Description", "Type"}).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			return $"SELECT {imageInfo}.*, {hierarchyMetadata}.Type, {hierarchyMetadata}.Title, {hierarchyMetadata}.Description " +
				$"FROM  {imageInfo} JOIN {hierarchyMetadata} ON {imageInfo}.Id={hierarchyMetadata}.Id";
		}
	}
}

using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities.UIElements.Desktop;

namespace PrineRo.DB.SQLite.Mappers
{
	/// <summary>
	/// Reads each desktop element joined with its shared metadata row, so title, description and
	/// type come from HierarchyItemMetadata rather than the element table.
	/// </summary>
	internal class DesktopElementMapper : SoftDeletableEntityMapper<DesktopElementInfo>
	{
		private const string desktopInfo = "DesktopElementInfo";
		private const string hierarchyMetadata = "HierarchyItemMetadata";

		public override List<string> GetSaveParameters()
		{
			// These names are dropped because they are either read through the metadata join or
			// are not columns of DesktopElementInfo, so saving them would target missing columns.
			return base.GetSaveParameters().Except(new[] { "Title", "Description", "Type", "Fields", "SupportedMethods", "SelectedStrategyHolder", "StrategyListSource" }).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			return $"SELECT {desktopInfo}.*, {hierarchyMetadata}.Type, {hierarchyMetadata}.Title, {hierarchyMetadata}.Description " +
				$"FROM  {desktopInfo} JOIN {hierarchyMetadata} ON {desktopInfo}.Id={hierarchyMetadata}.Id";
		}
	}
}

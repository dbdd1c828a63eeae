using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.DB.SQLite.Mappers
{
	/// <summary>
	/// Web elements follow the same metadata join as desktop elements.
	/// </summary>
	internal class WebElementMapper : SoftDeletableEntityMapper<WebElementInfo>
	{
		private const string webInfo = "WebElementInfo";
		private const string hierarchyMetadata = "HierarchyItemMetadata";

		public override List<string> GetSaveParameters()
		{
			// Title, Description and Type live in HierarchyItemMetadata. The other names are
			// excluded from the save because they are not saved as WebElementInfo columns.
			return base.GetSaveParameters().Except(new[] { "Title", "Description", "Type", "Fields", "StrategyListSource", "SelectedStrategyHolder" }).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			return $"SELECT {webInfo}.*, {hierarchyMetadata}.Type, {hierarchyMetadata}.Title, {hierarchyMetadata}.Description " +
				$"FROM  {webInfo} JOIN {hierarchyMetadata} ON {webInfo}.Id={hierarchyMetadata}.Id";
		}
	}
}

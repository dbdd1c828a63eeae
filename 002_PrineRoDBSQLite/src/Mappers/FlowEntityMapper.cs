using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities.Cases;

namespace PrineRo.DB.SQLite.Mappers
{
	/// <summary>
	/// Flows keep their title, description and type in HierarchyItemMetadata, which shares the
	/// flow's Id.
	/// </summary>
	internal sealed class FlowEntityMapper : SoftDeletableEntityMapper<FlowInfo>
	{
        private const string caseInfo = "FlowInfo";
        private const string hierarchyMetadata = "HierarchyItemMetadata";

		public override List<string> GetSaveParameters()
		{
			return base.GetSaveParameters().Except(new[] { "Title", "Description", "Type" }).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			// The inner JOIN drops any flow that has no metadata row.
			return $"SELECT {caseInfo}.*, {hierarchyMetadata}.Type, {hierarchyMetadata}.Title, {hierarchyMetadata}.Description " +
				$"FROM  {caseInfo} \r\n" +
				$"                        JOIN {hierarchyMetadata} ON {caseInfo}.Id={hierarchyMetadata}.Id";
		}
	}
}

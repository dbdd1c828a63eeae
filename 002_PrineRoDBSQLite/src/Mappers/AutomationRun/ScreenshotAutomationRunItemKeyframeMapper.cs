using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities.AutomationRuns;

namespace PrineRo.DB.SQLite.Mappers.AutomationRun
{
	internal class ScreenshotAutomationRunItemKeyframeMapper : EntityMapper<ScreenshotAutomationRunItemKeyframe>
	{
		/// <summary>
		/// Keeps only the properties declared on top of the base keyframe, plus Id, so this table
		/// holds just its own columns and shares the Id of its base row.
		/// </summary>
		public override List<string> GetSaveParameters()
		{
			var properties = typeof(ScreenshotAutomationRunItemKeyframe).GetProperties();
			var baseNames = (from property in typeof(AutomationRunItemKeyframe).GetProperties()
				select property.Name).Except(new string[1]
			{
				"Id"
			});
			var names = from property in properties
				select property.Name;
			return names.Except(baseNames).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			// Each screenshot row shares its Id with a base keyframe row; the join rebuilds the
			// full record.
			return "SELECT * FROM  " + screenshtTable + " JOIN " + keyframeTable + " ON " + screenshtTable + ".Id=" + keyframeTable + ".Id";
		}

		private string keyframeTable = "AutomationRunItemKeyframe";

		private string screenshtTable = "ScreenshotAutomationRunItemKeyframe";
	}
}

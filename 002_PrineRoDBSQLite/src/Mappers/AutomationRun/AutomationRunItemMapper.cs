using System.Collections.Generic;
using System.Linq;
using PrineRo.DB.SQLite.Mappers.Base;
using PrineRo.Entities.AutomationRuns;

namespace PrineRo.DB.SQLite.Mappers.AutomationRun
{
	internal class AutomationRunItemMapper : EntityMapper<AutomationRunItem>
	{
		/// <summary>
		/// ScheduleId is read through the join but lives on the run table, so it must not be
		/// written to the item table.
		/// </summary>
		public override List<string> GetSaveParameters()
		{
			return (from property in typeof(AutomationRunItem).GetProperties()
				select property.Name).Except(new string[1]
			{
				"ScheduleId"
			}).ToList();
		}

		protected override string GetSelectQueryInternal()
		{
			// Joins each item to its run so ScheduleId can be filled on read.
			return "SELECT " + runItemTable + ".*, " + runTable + ".ScheduleId FROM " + runItemTable + " JOIN " + runTable + " ON " + runItemTable + ".AutomationRunId=" + runTable + ".Id";
		}

		private string runTable = "AutomationRun";

		private string runItemTable = "AutomationRunItem";
	}
}

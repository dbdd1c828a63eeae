namespace PrineRo.Models.Models.Report.Enums
{
	/// <summary>
	/// What a report groups its runs by.
	/// </summary>
	public enum ReportGroupEnum
	{
		Schedules,
		Tasks
	}
}

namespace PrineRo.Models.Models.Dashboard.Enums
{
	/// <summary>
	/// Result of the runs a dashboard or report counts.
	/// </summary>
	public enum AggregationStatusEnum
	{
		NA,
		Running,
		Passed,
		Failed,
		Inconclusive,
		Done
	}
}

namespace PrineRo.Models.Models.RunSchedules
{
	/// <summary>
	/// State of a schedule's latest run.
	/// </summary>
	public enum RunScheduleStatusEnum
	{
		Finished
	}
}

namespace PrineRo.Models.Models.AutomationRuns
{
	/// <summary>
	/// What started an automation run.
	/// </summary>
	public enum RunTypeEnum
	{
		Automation
	}
}

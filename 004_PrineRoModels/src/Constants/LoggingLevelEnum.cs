using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// How much detail is logged.
	/// </summary>
	public enum LoggingLevelEnum
	{
		[Description("Full")]
		Full, 
		[Description("Limited")]
		Limited
	}
}

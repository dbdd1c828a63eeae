namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Severity of an automation run keyframe, from the most detailed to the most severe.
	/// </summary>
	public enum LevelEnum
	{
		Trace,
		Info,
		Warning,
		Error
	}
}

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Lifetime of a variable: kept permanently, for one automation run, or for one case.
	/// </summary>
	public enum VariableScope
	{
		Unknown,
		Permanent,
		AutomationRun,
		Case,
	}
}

using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Descriptions differ from member names, so text lookups must use the description strings
	/// exactly as they are written.
	/// </summary>
	public enum ComparisonConditionsEnum
	{
		[Description("GreateThen")]
		GreaterThen,
		[Description("LessThan")]
		LessThan,
		[Description("GreateOrEqual")]
		GreaterOrEqual,
		[Description("LessOrEqual")]
		LessOrEqual,
		[Description("Equal")]
		Equal,
		[Description("NotEqual")]
		NotEqual
	}
}

using PrineRo.Common.Components;
using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// IsPositive is false for the negated forms, so callers can check the meaning without matching
	/// each member name.
	/// </summary>
	public enum XConditionEnum
	{
		[Description("Equals")]
		[IsPositive(true)]
		[Preview("Equals")]
		Equal,
		[IsPositive(true)]
		[Preview("Contains")]
		[Description("Contains")]
		Contains,
		[IsPositive(true)]
		[Preview("Starts With")]
		[Description("Starts With")]
		StartWith,
		[Description("Not equal")]
		[IsPositive(false)]
		[Preview("Does not equal")]
		NotEqual,
		[IsPositive(false)]
		[Preview("Does not contain")]
		[Description("Not contain")]
		NotContains,
		[IsPositive(false)]
		[Preview("Does not start with")]
		[Description("Not start with")]
		NotStartWith,
	}
}

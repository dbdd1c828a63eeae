using PrineRo.Common.Components;
using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Same Description and Preview split as the number conditions. There are no negated forms of
	/// EndWith.
	/// </summary>
	public enum DesktopStringConditionEnum
	{
		[Description("Equals")]
		[Preview("Equals")]
		Equal,
		[Description("Contains")]
		[Preview("Contains")]
		Contains,
		[Description("Starts With")]
		[Preview("Starts With")]
		StartWith,
		[Description("Ends With")]
		[Preview("Ends With")]
		EndWith,
		[Description("Not equal")]
		[Preview("Does not equal")]
		NotEqual,
		[Description("Not contain")]
		[Preview("Does not contain")]
		NotContains,
		[Description("Not start with")]
		[Preview("Does not start with")]
		NotStartWith,
	}
}

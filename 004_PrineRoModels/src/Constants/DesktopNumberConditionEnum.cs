using PrineRo.Common.Components;
using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Description is the label in a list of choices. Preview is the wording shown in a block
	/// summary, and the two differ only for NotEqual.
	/// </summary>
	public enum DesktopNumberConditionEnum
	{
		[Description("Equals")]
		[Preview("Equals")]
		Equal,
		[Description("Greater than")]
		[Preview("Greater than")]
		GreatThan,
		[Description("Less than")]
		[Preview("Less than")]
		LessThan,
		[Description("Greater than or equal")]
		[Preview("Greater than or equal")]
		GreaterOrEqual,
		[Description("Less than or equal")]
		[Preview("Less than or equal")]
		LessOrEqual,
		[Description("Not equal")]
		[Preview("Does not equal")]
		NotEqual
	}
}

using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// The description lists the axis order that the inspection path follows.
	/// </summary>
	public enum InspectStrategyType
	{
		[Description("Root-Descended-Child")]
		ChildBased,
		[Description("Self-Parent-Ancestor")]
		ParentBased
	}
}

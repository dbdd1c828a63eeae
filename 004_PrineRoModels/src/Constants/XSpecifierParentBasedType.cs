using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// XPath axis relative to the current element.
	/// </summary>
	public enum XSpecifierParentBasedType
	{
		[Description("Self")]
		Self,
		[Description("Parent")]
		Parent,
		[Description("Ancestor")]
		Ancestor,
	}
}

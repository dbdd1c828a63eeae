using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Type of element locator expression.
	/// </summary>
	public enum XExpressionEnum
	{ 
		[Description("Id")]
		Id,
		[Description("Class")]
		Class,
		[Description("Text")]
		Text,
		[Description("Attribute")]
		Attribute,
		[Description("XPath")]
		XPath
	}
}

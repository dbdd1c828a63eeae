using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Display text for a boolean choice. True is 0 and False is 1, so casting to int does not give
	/// the usual bool number.
	/// </summary>
	public enum BooleanEnum
	{
		[Description("True")] 
		True,
		[Description("False")] 
		False
	}
}

using PrineRo.Common.Components;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// NotDefined is marked unavailable, which keeps it from being offered as a choice.
	/// </summary>
	public enum CaseType
	{
		[IsAvailable(false)] 
		NotDefined = -1,
		Full = 0,
		Web = 1,
		VirtualDesktop = 2
	}
}

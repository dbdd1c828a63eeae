namespace PrineRo.Models.Models.Abstractions
{
	/// <summary>
	/// Marks items whose expanded state can be toggled.
	/// </summary>
	public interface IExpandable
	{
		bool IsExpanded { get; set; }
	}
}

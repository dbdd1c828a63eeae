namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Scroll to bring the element into view, or scroll in a fixed direction.
	/// </summary>
	public enum ElementScrollType
	{
		ToElement,
		Down,
		Up
	}
}

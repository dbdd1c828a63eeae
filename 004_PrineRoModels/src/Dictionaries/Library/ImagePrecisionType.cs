namespace PrineRo.Models.Dictionaries.Library
{
	/// <summary>
	/// Image matching tolerance mode.
	/// </summary>
	public enum ImagePrecisionType
	{
		Pixels,
		Color,
		Scale
	}
}

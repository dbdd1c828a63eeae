namespace PrineRo.Models.Enums
{
	/// <summary>
	/// What a keyframe's point marks.
	/// </summary>
	public enum PointType
	{
		Click
	}
}

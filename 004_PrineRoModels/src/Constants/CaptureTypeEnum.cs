namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Capture shape: a rectangle or a point, each either plain or with an offset.
	/// </summary>
	public enum CaptureTypeEnum
	{
		Rectangle = 0,
		RectangleOffset = 1,
		Point = 2,
		PointOffset = 3,
		Size = 4,
		Offset = 5,
		ResultSize = 6
	}
}

namespace PrineRo.Entities.Constants
{
    /// <summary>
    /// Which metadata a keyframe has: points, rectangles or both.
    /// </summary>
    public enum KeyframeMetadataTypeEnum
    {
        None = 0,
        Point = 1,
        Rect = 2,
        Both = 3,
        PointsMetadata = Point,
        RectMetadata = Rect,
        PointsAndScreenshot = Both
    }
}

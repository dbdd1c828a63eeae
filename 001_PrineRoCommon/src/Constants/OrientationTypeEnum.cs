namespace PrineRo.Common.Constants
{
    /// <summary>
    /// None = 0 comes first, so an unset orientation reads as None.
    /// </summary>
    public enum OrientationTypeEnum
    {
        None,
        Horizontal,
        Vertical
    }
}

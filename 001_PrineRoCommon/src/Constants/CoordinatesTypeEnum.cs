namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Relative = 0 is also the default of an uninitialised field.
    /// </summary>
    public enum CoordinatesTypeEnum
    {
        Relative,
        Absolute
    }
}

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Top = 0. The numeric values are positional, so any mapping to another dock enum must be by
    /// name or checked value by value.
    /// </summary>
    public enum DockPositionEnum
    {
        Top,
        Left,
        Bottom,
        Right,
        Fill,
        None
    }
}

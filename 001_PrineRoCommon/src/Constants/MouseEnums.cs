using System.Diagnostics.CodeAnalysis;

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Left = 0, so an unset button means a left click.
    /// </summary>
    public enum MouseButton
    {
        Left,
        Middle,
        Right
    }

    /// <summary>
    /// Values run from slowest to fastest, with Instantaneous last. Comparisons by number rely on
    /// this order.
    /// </summary>
    public enum MouseSpeed
    {
        Slow,
        Medium,
        Fast,
        Instantaneous,
    }
}

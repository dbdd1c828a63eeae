namespace PrineRo.Common.Abstractions
{
    public interface IEnvironmentCursorInfo
    {
        int X { get; }

        int Y { get; }

        int Width { get; }

        int Height { get; }

        /// <summary>
        /// Raw cursor image bytes. Their layout is defined by the implementation.
        /// </summary>
        byte[] Pixels { get; }
    }
}

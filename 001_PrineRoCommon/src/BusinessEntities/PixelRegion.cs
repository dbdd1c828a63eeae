namespace PrineRo.Common.BusinessEntities
{
    /// <summary>
    /// Block of 32bpp pixels at a position: Height rows of Width * PixelSize bytes, packed.
    /// </summary>
    public sealed class PixelRegion
    {
        public static readonly PixelRegion Empty = new PixelRegion(0, 0, 0, 0, new byte[0]);

        public PixelRegion(int x, int y, int width, int height, byte[] pixels)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            Pixels = pixels;
        }

        public int X { get; }
        public int Y { get; }
        public int Width { get; }
        public int Height { get; }
        public byte[] Pixels { get; }
    }
}

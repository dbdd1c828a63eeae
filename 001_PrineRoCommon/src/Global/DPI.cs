namespace PrineRo.Common.Global
{
    /// <summary>
    /// Dots per inch on each axis; 96 is 100% scaling.
    /// </summary>
    public sealed class DPI
    {
        public static readonly DPI Default = new DPI(96, 96);

        public DPI(double x, double y)
        {
            this.X = x;
            this.Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }
}

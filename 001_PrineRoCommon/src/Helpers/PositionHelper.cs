using System;
using System.Windows;

namespace PrineRo.Common.Helpers
{
    public static class PositionHelper
    {
        /// <summary>
        /// Snaps both coordinates to the nearest multiple of 10, so (14, 26) becomes (10, 30).
        /// Math.Round rounds halves to even, so 25 becomes 20.
        /// </summary>
        public static Point NormalizePoint(this Point point)
        {
            return new Point(
                Math.Round(point.X / 10, 0) * 10,
                Math.Round(point.Y / 10, 0) * 10);
        }

        /// <summary>
        /// Divides, so a scale of (2, 2) halves the point. A zero component gives infinity.
        /// </summary>
        public static Point Scale(this Point point, Point scale)
        {
            return new Point(
                point.X / scale.X,
                point.Y / scale.Y);
        }
    }
}

using System.Windows;

namespace PrineRo.Common.Extensions
{
    public static class PointExtensions
    {
        public static Point ToPoint(this System.Drawing.Point point) => new Point(point.X, point.Y);

        /// <summary>
        /// The casts truncate toward zero, so 3.9 gives 3 and -3.9 gives -3.
        /// </summary>
        public static System.Drawing.Point ToPoint(this Point point) => new System.Drawing.Point((int)point.X, (int)point.Y);
    }
}

using System.Windows;

namespace PrineRo.Common.Extensions
{
    public static class SizeExtensions
    {
        public static Size ToSize(this System.Drawing.Size point)
        {
            return new Size(point.Width, point.Height);
        }

        /// <summary>
        /// The casts truncate toward zero, so 10.7 x 5.2 becomes 10 x 5.
        /// </summary>
        public static System.Drawing.Size ToSize(this Size point)
        {
            return new System.Drawing.Size((int)point.Width, (int)point.Height);
        }

        /// <summary>
        /// Divides each side by the matching scale axis, so 200x100 with scale (2,2) gives 100x50.
        /// </summary>
        public static Size ToSize(this System.Drawing.Size point, Point scale)
        {
            return new Size(point.Width / scale.X, point.Height / scale.Y);
        }

        public static Size Scale(this Size point, Point scale)
        {
            return new Size(point.Width / scale.X, point.Height / scale.Y);
        }
    }
}

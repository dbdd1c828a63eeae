using System.Windows;

namespace PrineRo.Common.Extensions
{
    public static class SizeExtensions
    {
        public static Size ToSize(this System.Drawing.Size size)
        {
            return new Size(size.Width, size.Height);
        }

        /// <summary>
        /// The casts truncate toward zero, so 10.7 x 5.2 becomes 10 x 5.
        /// </summary>
        public static System.Drawing.Size ToSize(this Size size)
        {
            return new System.Drawing.Size((int)size.Width, (int)size.Height);
        }

        /// <summary>
        /// Divides each side by the matching scale axis, so 200x100 with scale (2,2) gives 100x50.
        /// </summary>
        public static Size ToSize(this System.Drawing.Size size, Point scale)
        {
            return new Size(size.Width / scale.X, size.Height / scale.Y);
        }

        public static Size Scale(this Size size, Point scale)
        {
            return new Size(size.Width / scale.X, size.Height / scale.Y);
        }
    }
}

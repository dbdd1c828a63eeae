using System.Windows;

namespace PrineRo.Common.Extensions
{
    public static class RectangleExtension
    {
	    public static Point GetCenter(this Rect rect)
		{
			// Example: Rect(10, 20, 100, 50) gives (60, 45).
			return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
		}
    }
}

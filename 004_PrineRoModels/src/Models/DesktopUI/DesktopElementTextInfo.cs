using System.Windows;
using PrineRo.Common.Abstractions.DesktopUI;

namespace PrineRo.Models.Models.DesktopUI
{
    public class DesktopElementTextInfo : DesktopElementInfo
    {
        public DesktopElementTextInfo() { }
        /// <summary>
        /// The base copy constructor copies only identity, click point, inspected size and names,
        /// so the geometry and control type are copied here as well.
        /// </summary>
        public DesktopElementTextInfo(IDesktopElementInfo elementInfo, string text): base(elementInfo)
        {
            Text = text;
            Rect = elementInfo.Rect;
            LocationOnDisplay = elementInfo.LocationOnDisplay;
            Location = elementInfo.Location;
            ViewName = elementInfo.ViewName;
            ControlTypeEnum = elementInfo.ControlTypeEnum;
            ControlTypeName = elementInfo.ControlTypeName;
        }

        public int TextStartPos { get; set; }
        public int TextEndPos { get; set; }
        public string Text { get; set; }
        public IDesktopElementInfo ElementInfo { get; private set; }

        /// <summary>
        /// Grows Rect to the bounding box of itself and the given element. For example,
        /// (10,10,20x5) and (40,8,10x10) give left 10, top 8, right 50, bottom 18, so the size is
        /// 40x10.
        /// </summary>
        public void UpdateRect(IDesktopElementInfo rightBorderElement)
        {
            var size = new Size();
            var left = rightBorderElement.Rect.X < Rect.X ? rightBorderElement.Rect.X : Rect.X;
            var top = rightBorderElement.Rect.Y < Rect.Y ? rightBorderElement.Rect.Y : Rect.Y;
            var right = rightBorderElement.Rect.Right > Rect.Right ? rightBorderElement.Rect.Right : Rect.Right;
            var bottom = rightBorderElement.Rect.Bottom > Rect.Bottom ? rightBorderElement.Rect.Bottom : Rect.Bottom;

            size.Width = System.Math.Abs(right - left);
            size.Height = System.Math.Abs(bottom - top);
            LocationOnDisplay = GetElementDisplayPosition(new Point(left, top), GetDisplay(Rect.Location));
            Rect = new Rect(new Point(left, top), size);
        }

        protected System.Windows.Forms.Screen GetDisplay(Point position)
        {
            return System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)position.X, (int)position.Y));
        }

        protected Point GetElementDisplayPosition(Point position, System.Windows.Forms.Screen display)
        {
            // If no display is found, the point is returned unchanged, in the same coordinates it
            // came in.
            if (display == null)
                return position;

            var x = position.X - display.Bounds.X;
            var y = position.Y - display.Bounds.Y;
            return new Point(x, y);
        }
    }
}

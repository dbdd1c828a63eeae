using System;

namespace PrineRo.Common.Global
{
    /// <summary>
    /// Rectangle with inclusive edges: Right = Left + Width - 1. For left 10 and width 5, Right is
    /// 14.
    /// </summary>
    public struct Region
    {
        public static readonly Region Empty;
        public int Top { get; }
        public int Left { get; }
        public int Bottom { get; }
        public int Right { get; }
        public int Width { get; }
        public int Height { get; }

        static Region()
        {
            Empty = new Region(0, 0, 0, 0);
        }

        public Region(int left, int top, int width, int height)
        {
            Top = top;
            Left = left;
            Width = width;
            Height = height;
            Right = Left + width - 1;
            Bottom = Top + height - 1;
        }

        public Region Intersection(Region rect)
        {
            // Regions that touch no shared pixel give Empty. Empty itself has Right and Bottom of
            // -1.
            if (Right < rect.Left || rect.Right < Left || Top > rect.Bottom || rect.Top > Bottom)
            {
                return Empty;
            }

            var intersectTop = Math.Max(Top, rect.Top);
            var intersectBottom = Math.Min(Bottom, rect.Bottom);
            var intersectLeft = Math.Max(Left, rect.Left);
            var intersectRight = Math.Min(Right, rect.Right);

            // The +1 restores the inclusive width. Overlap from 3..7 is 7-3+1 = 5 wide.
            return new Region(intersectLeft, intersectTop, intersectRight - intersectLeft + 1, intersectBottom - intersectTop + 1);
        }

        public override string ToString()
        {
            return string.Format("left {0}; top {1}; right {2}; bottom {3}; WIDTH {4}; HEIGHT {5}", Left, Top, Right, Bottom, Width, Height);
        }

    }
}

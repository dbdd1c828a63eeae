using System;

namespace PrineRo.Common.BusinessEntites
{
    /// <summary>
    /// Holds a reference and converts on every read, so later changes to the rectangle show
    /// through. The default struct has no rectangle, and its properties throw.
    /// </summary>
    public struct RectInt32
    {
        private CustomRectangle _customRectangle;

        /// <summary>
        /// Convert.ToInt32 rounds halves to even and throws OverflowException outside the int
        /// range.
        /// </summary>
        public int X => Convert.ToInt32(this._customRectangle.X);

        public int Y => Convert.ToInt32(this._customRectangle.Y);

        public int Width => Convert.ToInt32(this._customRectangle.Width);

        public int Height => Convert.ToInt32(this._customRectangle.Height);

        public int MinX => Convert.ToInt32(_customRectangle.MinX);

        public int MinY => Convert.ToInt32(_customRectangle.MinY);

        public int MaxX => Convert.ToInt32(_customRectangle.MaxX);

        public int MaxY => Convert.ToInt32(_customRectangle.MaxY);

        public RectInt32(CustomRectangle customRectangle)
        {
            this._customRectangle = customRectangle;
        }

        /// <summary>
        /// Half of MaxX - MinX, an offset from MinX: MinX 10, MaxX 20 gives 5. Integer division
        /// drops the remainder, so a span of 9 gives 4.
        /// </summary>
        public int GetMeanX()
        {
            return (this.MaxX - this.MinX) / 2;
        }

        public int GetMeanY()
        {
            return (this.MaxY - this.MinY) / 2;
        }
    }
}

using System;
using System.Drawing;

namespace PrineRo.Common.BusinessEntities
{
    /// <summary>
    /// Immutable value describing a block of pixels copied from one position to another.
    /// </summary>
    public struct MovedRegion
    {
        public Point From { get; }
        public Point To { get; }
        public Size Size { get; }

        public MovedRegion(Point from, Point to, Size size) : this()
        {
            From = from;
            To = to;
            Size = size;
        }

        public override string ToString()
        {
            return $"from {From}. to {To}. size {Size}";
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is MovedRegion))
            {
                return false;
            }
            var movedRegion = (MovedRegion)obj;
            return From.Equals(movedRegion.From) && To.Equals(movedRegion.To) && Size.Equals(movedRegion.Size);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the three fields with the multiplier 397, matching the fields compared
                // in Equals.
                var hashCode = From.GetHashCode();
                hashCode = (hashCode * 397) ^ To.GetHashCode();
                hashCode = (hashCode * 397) ^ Size.GetHashCode();
                return hashCode;
            }
        }
    }
}

using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace PrineRo.Common.BusinessEntites
{
    public class CustomRectangle
    {
        /// <summary>
        /// Default thickness is 2. The setter keeps it positive.
        /// </summary>
        private double _thickness = 2;
        public CustomRectangle()
            : this(0, 0, 0, 0)
        {

        }

        /// <summary>
        /// Runs after the four-value constructor. An invalid thickness leaves 2.
        /// </summary>
        public CustomRectangle(double x, double y, double width, double height, double thickness) : this(x, y, width, height)
        {
            this.Thickness = thickness;
        }

        public CustomRectangle(double x, double y, double width, double height)
        {
            this.X = x;
            this.Y = y;
            this.Width = width;
            this.Height = height;
        }

        public CustomRectangle(System.Windows.Rect rect)
            : this(rect.X, rect.Y, rect.Width, rect.Height)
        {
        }

        public CustomRectangle(Rectangle rect) : this(rect.X, rect.Y, rect.Width, rect.Height)
        {
            
        }

        /// <summary>
        /// IsEmpty compares by value against this, so any rectangle at 0,0 with size 0×0 counts as
        /// empty. Thickness is ignored.
        /// </summary>
        [JsonIgnore]
        public static CustomRectangle Empty { get; } = new CustomRectangle();

        public double X { get; set; }

        public double Y { get; set; }
        public double Width { get; set; }

        public double Height { get; set; }

        public double Thickness
        {
            get => this._thickness;
            set
            {
                // Zero, negative and NaN values are ignored, keeping the previous thickness.
                if (value > 0)
                {
                    this._thickness = value;
                }
            }
        }

        /// <summary>
        /// Min and Max are inclusive pixel bounds: X 10, Width 5 gives MinX 10, MaxX 14. A negative
        /// size swaps them: X 10, Width -5 gives MinX 4, MaxX 10.
        /// </summary>
        [JsonIgnore]
        public double MinX => Math.Min(X, X + Width - 1);

        [JsonIgnore]
        public double MinY => Math.Min(Y, Y + Height - 1);

        [JsonIgnore]
        public double MaxX => Math.Max(X, X + Width - 1);

        [JsonIgnore]
        public double MaxY => Math.Max(Y, Y + Height - 1);

        [JsonIgnore]
        public bool IsEmpty => Equals(Empty);

        /// <summary>
        /// Wraps this instance rather than copying it, so the integer values follow later changes.
        /// </summary>
        [JsonIgnore]
        public RectInt32 AsRectInt32 => new RectInt32(this);

        /// <summary>
        /// Convert.ToInt32 rounds halves to even: 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public CustomRectangle Round()
        {
            RectInt32 rectInt32 = this.AsRectInt32;
            return new CustomRectangle(rectInt32.X, rectInt32.Y, rectInt32.Width, rectInt32.Height);
        }

        public System.Windows.Point GetPosition()
        {
            return new System.Windows.Point(this.X, this.Y);
        }

        /// <summary>
        /// Returns null when the rectangles do not overlap. Bounds are inclusive, so sharing one
        /// pixel counts as overlap. (0,0,10,10) with (5,5,10,10) gives (5,5,5,5). Thickness is not
        /// carried over.
        /// </summary>
        public CustomRectangle Intersect(CustomRectangle rect)
        {
            if (MinX > rect.MaxX || rect.MinX > MaxX || rect.MinY > MaxY || MinY > rect.MaxY)
            {
                return null;
            }
            var y = Math.Max(MinY, rect.MinY);
            var bottom = Math.Min(MaxY, rect.MaxY);
            var x = Math.Max(MinX, rect.MinX);
            var right = Math.Min(MaxX, rect.MaxX);

            return new CustomRectangle(x, y, right - x + 1, bottom - y + 1);
        }

        /// <summary>
        /// Reads "x, y, w, h" as ToString writes it, parsing numbers with the invariant culture.
        /// Fewer than four parts throws; extra parts are ignored.
        /// </summary>
        public static CustomRectangle Parse(string text)
        {
            var parts = text.Split(',').Select(a => Convert.ToDouble(a, CultureInfo.InvariantCulture)).ToList();
            return new CustomRectangle(parts[0], parts[1], parts[2], parts[3]);
        }

        /// <summary>
        /// Writes four doubles (32 bytes) in X, Y, Width, Height order, which Read must match.
        /// Thickness is not written.
        /// </summary>
        public void Write(BinaryWriter writer)
        {
            writer.Write(X);
            writer.Write(Y);
            writer.Write(Width);
            writer.Write(Height);
        }

        public static CustomRectangle Read(BinaryReader reader)
        {
            double x = reader.ReadDouble();
            double y = reader.ReadDouble();
            double width = reader.ReadDouble();
            double height = reader.ReadDouble();
            return new CustomRectangle(x, y, width, height);
        }

        /// <summary>
        /// Ignores Thickness. Doubles compare exactly, with no tolerance.
        /// </summary>
        protected bool Equals(CustomRectangle other)
        {
            return this.X.Equals(other.X) && this.Y.Equals(other.Y) && this.Width.Equals(other.Width) && this.Height.Equals(other.Height);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != GetType())
                return false;
            return Equals((CustomRectangle)obj);
        }

        /// <summary>
        /// Combines the same four fields as Equals. Overflow wraps inside unchecked.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = X.GetHashCode();
                hashCode = (hashCode * 397) ^ Y.GetHashCode();
                hashCode = (hashCode * 397) ^ Width.GetHashCode();
                hashCode = (hashCode * 397) ^ Height.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// object.Equals handles nulls, so two nulls are equal and null against an instance is
        /// unequal without throwing.
        /// </summary>
        public static bool operator ==(CustomRectangle left, CustomRectangle right)
        {
            return object.Equals(left, right);
        }

        public static bool operator !=(CustomRectangle left, CustomRectangle right)
        {
            return !object.Equals(left, right);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", this.X, this.Y, this.Width, this.Height);
        }

        /// <summary>
        /// Area below 0.1 in absolute value: width 100 and height 0.0009 give 0.09, which is flat.
        /// </summary>
        public bool IsFlat => Math.Abs(Width * Height) < 0.1;

        public System.Windows.Rect ToWindowsRect()
        {
            return new System.Windows.Rect(new System.Windows.Point(this.X, this.Y), new System.Windows.Size(this.Width, this.Height));
        }

        public Rectangle ToRect()
        {
            // Casts truncate toward zero (2.9 becomes 2, -2.9 becomes -2), unlike Round.
            return new Rectangle(new Point((int)this.X, (int)this.Y), new Size((int)this.Width, (int)this.Height));
        }
    }
}

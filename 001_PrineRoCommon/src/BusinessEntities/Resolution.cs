using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace PrineRo.Common.BusinessEntities {
    /// <summary>
    /// Immutable width and height pair with value equality, so separately built instances compare
    /// equal.
    /// </summary>
    public sealed class Resolution :
        IEquatable<Resolution> {
        /// <summary>
        /// A 0 by 0 value marks the native resolution rather than a real size.
        /// </summary>
        public static readonly Resolution Native =
            new Resolution(0, 0);

        public Resolution(int width,
            int height) {
            Width = width;
            Height = height;
        }

        public Resolution(Size size) :
            this(size.Width,
                size.Height) {
        }

        public int Width { get; }
        public int Height { get; }

        public Size ToSize() {
            return new Size(Width,
                Height);
        }

        public bool Equals(Resolution other) {
            if (other == null) {
                return false;
            }

            return other.Width == Width &&
                   other.Height == Height;
        }

        public override bool Equals(object obj) {
            if (obj == null ||
                !(obj is Resolution)) {
                return false;
            }

            return Equals((Resolution)obj);
        }

        public override int GetHashCode() {
            unchecked {
                // Width 2 and height 3 give (13 * 2) ^ (17 * 3) = 26 ^ 51 = 45.
                return (13 *
                        Width.GetHashCode()) ^
                       (17 *
                        Height.GetHashCode());
            }
        }

        public static bool operator ==(Resolution left,
            Resolution right) {
            // Two nulls count as equal here, and a single null is unequal to anything.
            if (ReferenceEquals(left, null) &&
                ReferenceEquals(right, null)) {
                return true;
            }

            if (ReferenceEquals(left, null) ||
                ReferenceEquals(right, null)) {
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(Resolution left,
            Resolution right) {
            return !(left ==
                     right);
        }

        public override string ToString() {
            // Uses the value-equality operator, so any 0 by 0 instance prints as native.
            if (this == Native) {
                return "Native resolution";
            }

            return $"{Width}x{Height}";
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Extensions;
using PrineRo.Common.Helpers;

namespace PrineRo.Common.BusinessEntites
{
    public class ScreenUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Null collections become empty sequences, so Moved and Rectangles are never null after
        /// construction.
        /// </summary>
        public ScreenUpdatedEventArgs(IEnumerable<MovedRegion> moved, IEnumerable<PixelRegion> rectangles)
        {
            Moved = moved ?? Enumerable.Empty<MovedRegion>();
            Rectangles = rectangles ?? Enumerable.Empty<PixelRegion>();
        }

        public IEnumerable<MovedRegion> Moved { get; }
        public IEnumerable<PixelRegion> Rectangles { get; }

        public override bool Equals(object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            var objRef = obj as ScreenUpdatedEventArgs;
            if (objRef == null) { return false; }

            // Equality compares contents of both sequences, not the references that were passed
            // in.
            return CollectionExtensions.AreEquivalent(Moved, objRef.Moved) &&
                   CollectionExtensions.AreEquivalent(Rectangles, objRef.Rectangles);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the sequence references, so two equal instances built from different
                // collections can hash differently.
                return ((Moved != null ? Moved.GetHashCode() : 0) * 397) ^ (Rectangles != null ? Rectangles.GetHashCode() : 0);
            }
        }
    }
}

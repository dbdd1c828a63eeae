using System;

namespace PrineRo.Entities.Images
{
    public class InteractiveImageInfo : Asset
    {
        public double ClickPointX { get; set; }

        public double ClickPointY { get; set; }

        public bool HasImage { get; set; }

        /// <summary>
        /// The ImageSource rows of this image are keyed by this, not by Id.
        /// </summary>
        public Guid RawId { get; set; }
    }
}

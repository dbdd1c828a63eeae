using System.Drawing;
using PrineRo.Common.Global;
using Resolution = PrineRo.Common.BusinessEntities.Resolution;

namespace PrineRo.Common.BusinessEntites
{
    /// <summary>
    /// All properties are get-only and set once by the constructor, without validation.
    /// </summary>
    public sealed class Display
    {
        public Point Position { get; }

        public Resolution Resolution { get; }

        public Rectangle WorkingArea { get; }

        public DPI Dpi { get; }

        public Display(Point position, Resolution resolution, Rectangle workingArea, DPI dpi)
        {
            this.Position = position;
            this.Resolution = resolution;
            this.WorkingArea = workingArea;
            this.Dpi = dpi;
        }
    }
}

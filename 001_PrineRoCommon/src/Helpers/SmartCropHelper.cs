using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace PrineRo.Common.Helpers
{
    /// <summary>
    /// Builds square previews: the centred square of the image is scaled to the requested size.
    /// </summary>
    public static class SmartCropHelper
    {
        public static byte[] CreatePreview(byte[] raw, int squareSize)
        {
            using (var input = new MemoryStream(raw))
            using (var image = Image.FromStream(input))
            {
                var side = Math.Min(image.Width, image.Height);
                // E.g. 400x300 gives a 300-pixel square starting at x 50, y 0.
                var source = new Rectangle((image.Width - side) / 2, (image.Height - side) / 2, side, side);

                using (var preview = new Bitmap(squareSize, squareSize))
                using (var graphics = Graphics.FromImage(preview))
                using (var output = new MemoryStream())
                {
                    // squareSize must be positive, or the Bitmap constructor throws
                    // ArgumentException.
                    graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    // Sources smaller than squareSize are scaled up.
                    graphics.DrawImage(image, new Rectangle(0, 0, squareSize, squareSize), source, GraphicsUnit.Pixel);
                    // The output is always PNG, whatever the input format.
                    preview.Save(output, ImageFormat.Png);
                    return output.ToArray();
                }
            }
        }
    }
}

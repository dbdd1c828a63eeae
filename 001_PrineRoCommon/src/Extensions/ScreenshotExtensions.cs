using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Constants;
using OpenQA.Selenium;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace PrineRo.Common.Extensions
{
    public static class ScreenshotExtensions
    {
        /// <summary>
        /// Rotates the region a quarter turn clockwise, then keeps the leftmost width columns of
        /// the rotated image. Any exception, such as a width larger than the rotated image, returns
        /// PixelRegion.Empty.
        /// </summary>
        public static PixelRegion Rotate90AndSetNewWidth(this PixelRegion pixelRegion, int width)
        {
            try
            {
                using (var bitmap = pixelRegion.ToBitmap())
                {
                    bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    using (var newBitmap = bitmap.Clone(new Rectangle(0, 0, width, bitmap.Height), bitmap.PixelFormat))
                    {
                        byte[] bytes = CopyPixels(newBitmap);

                        // After the rotation bitmap.Height is the source width, so a 100x40 region
                        // with width 30 becomes 30x100.
                        return new PixelRegion(0, 0, width, bitmap.Height, bytes);
                    }
                }
            }
            catch (Exception)
            {
            }

            return PixelRegion.Empty;
        }

        /// <summary>
        /// Decodes an encoded image into a 32bpp ARGB pixel region of exactly requiredSize. The
        /// image is cropped or padded, never scaled.
        /// </summary>
        public static PixelRegion ToPixelRegion(byte[] screenshotByteArray, Size requiredSize)
        {
            PixelFormat requiredPixelFormat = PixelFormat.Format32bppArgb;

            using (var memoryStream = new MemoryStream(screenshotByteArray))
            using (var bitmap = new Bitmap(memoryStream))
            {
                byte[] bytes;
                // The pixels are copied as they are only when format and size already match.
                // Otherwise they are redrawn onto a canvas of the required size.
                if (bitmap.PixelFormat != requiredPixelFormat || bitmap.Size != requiredSize)
                {
                    using (var destinationBitmap = new Bitmap(requiredSize.Width, requiredSize.Height, PixelFormat.Format32bppArgb))
                    {
                        using (var g = Graphics.FromImage(destinationBitmap))
                        {
                            // Only the overlapping top-left area is copied. A 1920x1080 image into
                            // 1280x720 keeps its top-left 1280x720. An 800x600 image into 1024x768
                            // leaves the right and bottom strips at the new bitmap's initial
                            // zeroed pixels.
                            var rectangle = new Rectangle(0, 0, Math.Min(requiredSize.Width, bitmap.Width), Math.Min(requiredSize.Height, bitmap.Height));

                            g.DrawImage(bitmap, rectangle, rectangle, GraphicsUnit.Pixel);
                        }

                        bytes = CopyPixels(destinationBitmap);
                    }
                }
                else
                {
                    bytes = CopyPixels(bitmap);
                }

                return new PixelRegion(0, 0, requiredSize.Width, requiredSize.Height, bytes);
            }
        }

        public static PixelRegion ToPixelRegion(this Screenshot screenshot, Size requiredSize)
        {
            return ToPixelRegion(screenshot.AsByteArray, requiredSize);
        }

        /// <summary>
        /// Copies Width*Height*PixelSize bytes straight from Scan0, reading the rows as one
        /// contiguous block.
        /// </summary>
        private static byte[] CopyPixels(Bitmap bitmap)
        {
            var bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            byte[] bytes = new byte[bitmap.Width * bitmap.Height * GlobalConstants.PixelSize];

            Marshal.Copy(bitmapData.Scan0, bytes, 0, bytes.Length);

            // The bits must be unlocked before the caller disposes the bitmap.
            bitmap.UnlockBits(bitmapData);

            return bytes;
        }
    }
}

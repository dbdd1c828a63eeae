using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Constants;

namespace PrineRo.Common.Extensions
{
	public static class PixelRegionExtensions
	{
		/// <summary>
		/// The caller owns and must dispose the returned bitmap. Pixels must hold Height rows of
		/// Width * PixelSize bytes, packed with no padding.
		/// </summary>
		public static Bitmap ToBitmap(this PixelRegion region)
		{
			Bitmap bmp = new Bitmap(region.Width, region.Height, PixelFormat.Format32bppArgb);

			try
			{
				BitmapData data = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.WriteOnly, bmp.PixelFormat);
				IntPtr destPixels = data.Scan0;
				int destStride = data.Stride;
				int srcOffset = 0;
				int bytesPerWidth = region.Width * GlobalConstants.PixelSize;

				// Copies one row at a time, because the bitmap stride can be wider than a packed
				// row.
				for (int y = 0; y < region.Height; y++)
				{
					Marshal.Copy(region.Pixels, srcOffset, destPixels, bytesPerWidth);
					srcOffset += bytesPerWidth;
					destPixels += destStride;
				}

				bmp.UnlockBits(data);
			}
			catch
			{
				// The half-built bitmap is disposed before the exception is rethrown.
				bmp.Dispose();
				throw;
			}
			return bmp;
		}
	}
}

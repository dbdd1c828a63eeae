using System;
using System.Drawing;

namespace PrineRo.Models.Abstractions
{
    /// <summary>
    /// Stores screenshots.
    /// </summary>
    public interface IScreenshotWorker
    {
		/// <summary>
		/// The returned Guid identifies the saved screenshot.
		/// </summary>
		Guid Save(Bitmap toSave);
    }
}

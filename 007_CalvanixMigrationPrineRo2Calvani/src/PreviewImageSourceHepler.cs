using System;
using System.Linq;
using PrineRo.Common.Global.Logging;
using PrineRo.Common.Helpers;
using PrineRo.Entities.Images;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    internal static class PreviewImageSourceHepler
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        public static PreviewImageSource GetPreview(byte[] raw, Guid rawId, int squareSize)
        {
            byte[] previewImageByte = new byte[] { };
            // Null or empty input, or a crop that throws, yields a preview with empty bytes. The
            // id is always set, and crop errors are only logged.
            if (raw != null && raw.Any())
            {
                try
                {
                    previewImageByte = SmartCropHelper.CreatePreview(raw, squareSize);
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"Could not create Crop from {rawId}");
                }
            }

            return new PreviewImageSource
            {
                Raw = previewImageByte,
                Id = rawId
            };
        }
    }
}

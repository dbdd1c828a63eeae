using System;

namespace PrineRo.Entities.Images
{
    /// <summary>
    /// Raw image bytes in the media database, keyed by the owner's RawId.
    /// </summary>
    public class ImageSource : BaseAsset
    {
        public ImageSource()
        {
        }

        public ImageSource(Guid id, byte[] raw)
        {
            Id = id;
            Raw = raw;
        }

        public byte[] Raw { get; set; }
    }

    public class OriginalImageSource : ImageSource
    {
        public OriginalImageSource()
        {
        }

        public OriginalImageSource(Guid id, byte[] raw) : base(id, raw)
        {
        }
    }

    public class PreviewImageSource : ImageSource
    {
    }
}

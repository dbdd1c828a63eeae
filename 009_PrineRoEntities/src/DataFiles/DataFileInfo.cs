using System;

namespace PrineRo.Entities.DataFiles
{
    public class DataFileInfo : Asset
    {
        public Guid RawId { get; set; }
    }

    /// <summary>
    /// Raw file bytes in the media database, keyed by DataFileInfo.RawId.
    /// </summary>
    public class DataFileSource : BaseAsset
    {
        public byte[] Raw { get; set; }
    }
}

using System;

namespace PrineRo.Models.Models.Assets
{
    /// <summary>
    /// Base of the assets stored as files: the title and description shown to the user, the
    /// creation and change times, and the position among its siblings.
    /// </summary>
    public abstract class AssetM : ModelBase
    {
        public string Title { get; set; }

        public string Description { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime ModifiedAt { get; set; }

        public double SortOrder { get; set; }
    }
}

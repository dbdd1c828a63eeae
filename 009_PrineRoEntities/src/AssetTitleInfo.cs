using System;

namespace PrineRo.Entities
{
    public class AssetTitleInfo
    {
        public Guid Id { get; set; }

        public string Title { get; set; }

        public bool? IsDeleted { get; set; }
    }
}

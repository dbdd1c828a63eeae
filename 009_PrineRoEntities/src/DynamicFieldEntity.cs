using System;
using PrineRo.Entities.UIElements;

namespace PrineRo.Entities
{
    /// <summary>
    /// A template field of a UI element.
    /// </summary>
    public class DynamicFieldEntity : BaseAsset, IElementItemEntity
    {
        public Guid ElementId { get; set; }

        public string Title { get; set; }

        public string DefaultValue { get; set; }
    }
}

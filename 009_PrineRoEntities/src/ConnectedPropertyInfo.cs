using System;

namespace PrineRo.Entities
{
    /// <summary>
    /// A link from an output flow property to an input flow property.
    /// </summary>
    public class ConnectedPropertyInfo : BaseAsset
    {
        public Guid InputFlowPropertyId { get; set; }

        public Guid OutputFlowPropertyId { get; set; }
    }
}

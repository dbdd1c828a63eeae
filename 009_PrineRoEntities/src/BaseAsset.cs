using System;

namespace PrineRo.Entities
{
    /// <summary>
    /// Base of every stored record; mappers take the table name from the type and the columns from its public properties.
    /// </summary>
    public class BaseAsset : IBaseAsset
    {
        /// <summary>
        /// A new record gets its own Id at once, so other records can point at it before it is
        /// stored.
        /// </summary>
        public BaseAsset()
        {
            Id = Guid.NewGuid();
        }

        public Guid Id { get; set; }
    }
}

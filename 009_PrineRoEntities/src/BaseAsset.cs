using System;

namespace PrineRo.Entities
{
    /// <summary>
    /// Base of every stored record; mappers take the table name from the type and the columns from its public properties.
    /// </summary>
    public class BaseAsset : IBaseAsset
    {
        public Guid Id { get; set; }
    }
}

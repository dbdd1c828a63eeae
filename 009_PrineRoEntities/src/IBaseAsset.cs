using System;

namespace PrineRo.Entities
{
    public interface IBaseAsset
    {
        Guid Id { get; set; }
    }
}

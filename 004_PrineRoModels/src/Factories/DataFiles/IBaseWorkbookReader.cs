using System;

namespace PrineRo.Models.Factories.DataFiles
{
    /// <summary>
    /// Any reader is known only by its Guid.
    /// </summary>
    public interface IBaseWorkbookReader
    {
        Guid Id { get; }
    }
}

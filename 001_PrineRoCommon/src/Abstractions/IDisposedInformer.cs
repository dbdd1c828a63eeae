using System;

namespace PrineRo.Common.Abstractions
{
    /// <summary>
    /// Adds an event raised on disposal, so holders can drop their references.
    /// </summary>
    public interface IDisposedInformer : IDisposable
    {
        event EventHandler<EventArgs> Disposed;
    }
}

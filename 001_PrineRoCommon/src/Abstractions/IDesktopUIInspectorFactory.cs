using System;

namespace PrineRo.Common.Abstractions
{
    public interface IDesktopUIInspectorFactory
    {
        /// <summary>
        /// Exposed read-only. Callers cannot change the timeout through this interface.
        /// </summary>
        TimeSpan SapConnectionTimeout { get; }
    }
}

using System.Collections.Generic;

namespace PrineRo.Common.Abstractions.MobileWeb
{
    public interface IBrowserEmulatedDevices
    {
        /// <summary>
        /// A mutable IList, so callers can add or remove devices through it.
        /// </summary>
        IList<IMobileEmulatedDevice> Devices { get; }        
    }
}

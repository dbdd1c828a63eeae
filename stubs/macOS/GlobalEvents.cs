// Stand-in for macOS: the native binding's display reconfiguration callback
// (CGDisplayRegisterReconfigurationCallback), raised here by the stand-in InteropHelper.
using System;

namespace PrineRo.OSX.Adapter.Infrastructure
{
    internal static class GlobalEvents
    {
        /// <summary>
        /// Receives the id of the display that changed.
        /// </summary>
        public static event Action<uint> OnDisplayReconfiguration;

        internal static void RaiseDisplayReconfiguration(uint displayId)
        {
            OnDisplayReconfiguration?.Invoke(displayId);
        }
    }
}

using PrineRo.Common.Global;

namespace PrineRo.Logic.DaldeRo.Shared
{
    /// <summary>
    /// What the agent's machine offers: its system and its displays with their modes.
    /// </summary>
    public sealed class SupportedFeatures
    {
        public SupportedFeatures(SystemType system, DisplayDeviceWithModes[] displays)
        {
            System = system;
            Displays = displays;
        }

        public SystemType System { get; }
        public DisplayDeviceWithModes[] Displays { get; }
    }
}

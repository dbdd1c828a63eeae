using PrineRo.Common.BusinessEntities;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    /// <summary>
    /// Asks the agent app to set the resolution of one screen; Resolution.Native restores the
    /// display's own resolution.
    /// </summary>
    public sealed class SetResolutionMessage : IIOMessage
    {
        public SetResolutionMessage(int screenIndex, Resolution resolution)
        {
            ScreenIndex = screenIndex;
            Resolution = resolution;
        }

        public int ScreenIndex { get; }
        public Resolution Resolution { get; }
    }
}

using PrineRo.Common.BusinessEntities;

namespace PrineRo.Logic.DaldeRo.Shared
{
    /// <summary>
    /// The screen to configure and its resolution; a ScreenIndex outside the displays leaves them
    /// as they are.
    /// </summary>
    public sealed class GraphicsSettings
    {
        public GraphicsSettings(int screenIndex, Resolution resolution)
        {
            ScreenIndex = screenIndex;
            Resolution = resolution;
        }

        public int ScreenIndex { get; }
        public Resolution Resolution { get; }
    }
}

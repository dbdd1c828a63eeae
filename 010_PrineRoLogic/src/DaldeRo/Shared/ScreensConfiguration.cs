using System.Drawing;
using System.Linq;

namespace PrineRo.Logic.DaldeRo.Shared
{
    /// <summary>
    /// Bounds of each screen in desktop coordinates and the screen the agent works on.
    /// </summary>
    public sealed class ScreensConfiguration
    {
        public ScreensConfiguration(Rectangle[] screens, int activeScreenIndex)
        {
            Screens = screens;
            ActiveScreenIndex = activeScreenIndex;
        }

        public Rectangle[] Screens { get; }
        public int ActiveScreenIndex { get; }

        public override bool Equals(object obj)
        {
            return obj is ScreensConfiguration other
                   && other.ActiveScreenIndex == ActiveScreenIndex
                   && other.Screens.SequenceEqual(Screens);
        }

        public override int GetHashCode()
        {
            return Screens.Length * 31 + ActiveScreenIndex;
        }

        public override string ToString()
        {
            return $"active screen {ActiveScreenIndex} of [{string.Join(", ", Screens)}]";
        }
    }
}

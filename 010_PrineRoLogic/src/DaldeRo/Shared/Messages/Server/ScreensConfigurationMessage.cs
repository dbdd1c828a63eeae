using System.Drawing;
using System.IO;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Server
{
    /// <summary>
    /// Tells the client the screens have changed.
    /// </summary>
    [MessageCode(MessageCode.ScreensConfiguration)]
    public sealed class ScreensConfigurationMessage : ServerMessage
    {
        public ScreensConfigurationMessage(ScreensConfiguration screensConfiguration)
        {
            ScreensConfiguration = screensConfiguration;
        }

        public ScreensConfiguration ScreensConfiguration { get; }

        /// <summary>
        /// The screen count, each screen's X, Y, Width and Height, then the active screen index.
        /// </summary>
        public override void Write(BinaryWriter writer)
        {
            writer.Write(ScreensConfiguration.Screens.Length);
            foreach (var screen in ScreensConfiguration.Screens)
            {
                writer.Write(screen.X);
                writer.Write(screen.Y);
                writer.Write(screen.Width);
                writer.Write(screen.Height);
            }
            writer.Write(ScreensConfiguration.ActiveScreenIndex);
        }

        public static ScreensConfigurationMessage Read(BinaryReader reader)
        {
            var screens = new Rectangle[reader.ReadInt32()];
            for (int i = 0; i < screens.Length; i++)
            {
                screens[i] = new Rectangle(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
            }
            return new ScreensConfigurationMessage(new ScreensConfiguration(screens, reader.ReadInt32()));
        }

        public override string ToString()
        {
            return ScreensConfiguration.ToString();
        }
    }
}

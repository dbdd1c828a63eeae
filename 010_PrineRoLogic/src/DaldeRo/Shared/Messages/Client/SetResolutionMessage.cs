using System.IO;
using PrineRo.Common.BusinessEntities;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    /// <summary>
    /// Asks the agent app to set the resolution of one screen; Resolution.Native restores the
    /// display's own resolution.
    /// </summary>
    [MessageCode(MessageCode.SetResolution)]
    public sealed class SetResolutionMessage : ClientMessage, IIOMessage
    {
        public SetResolutionMessage(int screenIndex, Resolution resolution)
        {
            ScreenIndex = screenIndex;
            Resolution = resolution;
        }

        public int ScreenIndex { get; }
        public Resolution Resolution { get; }

        public override void Write(BinaryWriter writer)
        {
            writer.Write(ScreenIndex);
            writer.Write(Resolution.Width);
            writer.Write(Resolution.Height);
        }

        public static SetResolutionMessage Read(BinaryReader reader)
        {
            int screenIndex = reader.ReadInt32();
            int width = reader.ReadInt32();
            int height = reader.ReadInt32();
            return new SetResolutionMessage(screenIndex, new Resolution(width, height));
        }
    }
}

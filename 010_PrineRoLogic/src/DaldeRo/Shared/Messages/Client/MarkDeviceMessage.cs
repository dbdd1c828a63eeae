using System.IO;

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    /// <summary>
    /// Asks the agent to mark the display with the given index for a while.
    /// </summary>
    [MessageCode(MessageCode.MarkDevice)]
    public sealed class MarkDeviceMessage : ClientMessage
    {
        public MarkDeviceMessage(int deviceIndex)
        {
            DeviceIndex = deviceIndex;
        }

        public int DeviceIndex { get; }

        public override void Write(BinaryWriter writer)
        {
            writer.Write(DeviceIndex);
        }

        public static MarkDeviceMessage Read(BinaryReader reader)
        {
            return new MarkDeviceMessage(reader.ReadInt32());
        }
    }
}

namespace PrineRo.Logic.DaldeRo.Shared.Messages.Client
{
    /// <summary>
    /// Asks the agent to mark the display with the given index for a while.
    /// </summary>
    public sealed class MarkDeviceMessage
    {
        public MarkDeviceMessage(int deviceIndex)
        {
            DeviceIndex = deviceIndex;
        }

        public int DeviceIndex { get; }
    }
}

namespace PrineRo.SapController.Common.Messages
{
    /// <summary>
    /// Marker of the requests sent to the SAP controller.
    /// </summary>
    public interface ISapRequestMessage
    {
    }
}

namespace PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests
{
    /// <summary>
    /// A message of the editor protocol.
    /// </summary>
    public interface IBaseMessage
    {
    }
}

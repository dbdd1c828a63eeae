namespace PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests
{
    /// <summary>
    /// Empty marker; implementing types are told apart only by carrying it.
    /// </summary>
    public interface IApiReadMessage
    {
    }
}

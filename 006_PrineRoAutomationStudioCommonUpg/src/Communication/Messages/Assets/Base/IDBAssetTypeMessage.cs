namespace PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base
{
    /// <summary>
    /// Empty marker; implementing types are told apart only by carrying it.
    /// </summary>
    public interface IDBAssetTypeMessage
    {
    }
}

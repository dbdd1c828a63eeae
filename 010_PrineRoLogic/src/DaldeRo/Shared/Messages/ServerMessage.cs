namespace PrineRo.Logic.DaldeRo.Shared.Messages
{
    /// <summary>
    /// A message the server sends to the client.
    /// </summary>
    public abstract class ServerMessage
    {
    }
}

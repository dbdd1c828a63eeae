namespace PrineRo.Logic.DaldeRo.Shared.Messages
{
    /// <summary>
    /// A message the agent app carries out on the user's session.
    /// </summary>
    public interface IIOMessage
    {
    }

    public interface IInputMessage : IIOMessage
    {
    }
}

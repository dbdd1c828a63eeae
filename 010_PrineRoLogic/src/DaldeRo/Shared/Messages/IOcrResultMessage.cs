namespace PrineRo.Logic.DaldeRo.Shared.Messages
{
    public interface IOcrResultMessage
    {
    }
}

namespace PrineRo.Models.Models.Abstractions
{
    /// <summary>
    /// Marks the input and output blocks of a group building block.
    /// </summary>
    public interface IGroupInputOutputM
    {
    }
}

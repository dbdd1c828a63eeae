namespace Calvanix.Models.Models.Abstractions.FlowProperties
{
    /// <summary>
    /// Declares no members, so an instance carries only its type.
    /// </summary>
    public class FlowPropertyBase { }
}

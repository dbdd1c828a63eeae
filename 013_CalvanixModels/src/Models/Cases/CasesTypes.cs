namespace Calvanix.Models.Models.Cases
{
    /// <summary>
    /// Declares no members, so an instance carries only its type.
    /// </summary>
    public class ConnectorM { }
}

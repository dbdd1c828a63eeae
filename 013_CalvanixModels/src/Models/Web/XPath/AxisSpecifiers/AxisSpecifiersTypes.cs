namespace Calvanix.Models.Models.Web.XPath.AxisSpecifiers
{
    /// <summary>
    /// Declares no members, so an instance carries only its type.
    /// </summary>
    public class XSpecifier { }
}

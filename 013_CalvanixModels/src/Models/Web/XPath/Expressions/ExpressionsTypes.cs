namespace Calvanix.Models.Models.Web.XPath.Expressions
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class XAttributeExpression { }
    public class XPathExpression { }
    public class XTextExpression { }
}

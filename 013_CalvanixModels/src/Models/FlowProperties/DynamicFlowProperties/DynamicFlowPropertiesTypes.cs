namespace Calvanix.Models.Models.FlowProperties.DynamicFlowProperties
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class ColumnFlowProperty { }
    public class TextFieldFlowProperty { }
}

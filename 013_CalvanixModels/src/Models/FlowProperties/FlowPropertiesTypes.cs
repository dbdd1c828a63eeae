namespace Calvanix.Models.Models.FlowProperties
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class CommentFlowProperty { }
    public class HeaderFlowProperty { }
    public class ModuleHeaderFlowProperty { }
    public class ModuleInputFlowProperty { }
    public class ModuleOutputFlowProperty { }
    public class NumberGroupSeparatorFlowProperty { }
    public class SliderFlowProperty { }
    public class TypeSelectorFlowProperty { }
}

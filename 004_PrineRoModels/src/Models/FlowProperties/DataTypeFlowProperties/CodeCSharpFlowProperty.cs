using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Property holding C# code as LCodeCSharp, connectable in both directions.
    /// </summary>
    public class CodeCSharpFlowProperty : Abstractions.FlowProperties.DataTypeFlowProperty<LCodeCSharp>
    {
        public string HeaderTitle { get; set; }
        
        protected CodeCSharpFlowProperty()
        {
            CanHaveValue = true;
        }
        /// <summary>
        /// Always uses the CodeCSharp key, and it is the main property unless told otherwise.
        /// </summary>
        public CodeCSharpFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true) : base(parentBuildingBlock, CodeFlowPropertyKeys.CodeCSharp, Constants.FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
        }

        protected override Constants.ConnectorDirectionEnum ConnectorDirection => Constants.ConnectorDirectionEnum.Both;
    }
}

using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties
{
    /// <summary>
    /// Choice of the value type another property of the block works with. It is bound to no
    /// dictionary.
    /// </summary>
    public class TypeSelectorFlowProperty : DictionaryFlowProperty
    {
        protected TypeSelectorFlowProperty()
        {
        }

        public TypeSelectorFlowProperty(IBuildingBlockM parentBuildingBlock, LText defaultValue, DictionaryFlowPropertyKeys key,
            bool isMain = false, bool isVertical = false, bool canHaveValue = true, bool hasConnectors = false)
            : base(parentBuildingBlock, null, defaultValue, key, isMain, isVertical,
                hasConnectors ? ConnectorDirectionEnum.Both : ConnectorDirectionEnum.None)
        {
            CanHaveValue = canHaveValue;
        }
    }
}

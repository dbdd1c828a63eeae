using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Vertical choice list whose entries are shown in groups; it connects both ways.
    /// </summary>
    public class GroupedDictionaryFlowProperty : DictionaryFlowProperty
    {
        protected GroupedDictionaryFlowProperty()
        {
        }

        public GroupedDictionaryFlowProperty(IBuildingBlockM parentBuildingBlock, string dictionaryKey, DictionaryFlowPropertyKeys key, bool isMain = false)
            : base(parentBuildingBlock, dictionaryKey, key, isMain, true)
        {
            CreateConnector(ConnectorDirectionEnum.Both);
        }
    }
}

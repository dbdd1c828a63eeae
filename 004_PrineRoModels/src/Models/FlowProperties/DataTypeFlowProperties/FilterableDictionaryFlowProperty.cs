using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.Keys;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Dictionary property that adds a CanFilter switch.
    /// </summary>
    public class FilterableDictionaryFlowProperty : DictionaryFlowProperty
    {
        /// <summary>
        /// CanFilter keeps its default of false here, while the public constructor defaults it to
        /// true.
        /// </summary>
        protected FilterableDictionaryFlowProperty()
        {
            CanHaveValue = true;
        }
        public FilterableDictionaryFlowProperty(IBuildingBlockM parentBuildingBlock,
            string dictionaryKey, DictionaryFlowPropertyKeys key, bool isMain = false,
            bool isVertical = false, bool canFilter = true) : base(parentBuildingBlock, dictionaryKey, key, isMain,
            isVertical)
        {
            CanFilter = canFilter;
        }
        
        public bool CanFilter { get; set; }
    }
}

using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

using static PrineRo.Models.Extensions.ModelsExtensions;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{

    /// <summary>
    /// Main block for desktop element
    /// </summary>
    public class DesktopElementBlockFlowProperty : DataTypeFlowProperty<LDesktopElement>, IBlockFlowPropertyM
    {

        /// <summary>
        /// Leaves FlowProperties null; only the public constructors create the list.
        /// </summary>
        private DesktopElementBlockFlowProperty() // NOSONAR
        {
            
        }

        /// <summary>
        /// Always uses the DesktopElementBlock key, and the inner element is built without a typed
        /// key.
        /// </summary>
        public DesktopElementBlockFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true) : base(parentBuildingBlock, DesktopElementBlockFlowPropertyKeys.DesktopElementBlock, FlowPropertyType.Value, isMain)
        {
            var nestedFlowProperty =
                new DesktopElementFlowProperty(parentBuildingBlock, isMain);
            FlowProperties = new List<IFlowPropertyM>();
            FlowProperties.AddFlowProperty(this, nestedFlowProperty);
        }


        /// <summary>
        /// Used when instaciated typed blocks with typed keys
        /// </summary>
        /// <param name="parentBuildingBlock"></param>
        /// <param name="key"></param>
        /// <param name="isMain"></param>
        public DesktopElementBlockFlowProperty(IBuildingBlockM parentBuildingBlock, DesktopElementBlockFlowPropertyKeys key, bool isMain = true) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            // The inner element's key follows the block key, so drag-from and drag-to blocks get
            // matching inner keys.
            var innerKey = GetDesktopElementFlowPropertyKey(key);
            var nestedFlowProperty =
                new DesktopElementFlowProperty(parentBuildingBlock, innerKey, isMain);
            FlowProperties = new List<IFlowPropertyM>();
            FlowProperties.AddFlowProperty(this, nestedFlowProperty);
        }

        /// <summary>
        /// Drag-from and drag-to block keys map to their counterparts. Every other block key,
        /// including DesktopElementBlock, falls back to DesktopElement.
        /// </summary>
        private DesktopElementFlowPropertyKeys GetDesktopElementFlowPropertyKey(DesktopElementBlockFlowPropertyKeys blockKey)
        {
            if (blockKey == DesktopElementBlockFlowPropertyKeys.DragFromDesktopElementBlock)
                return DesktopElementFlowPropertyKeys.DragFromDesktopElement;
            if (blockKey == DesktopElementBlockFlowPropertyKeys.DragToDesktopElementBlock)
                return DesktopElementFlowPropertyKeys.DragToDesktopElement;
            return DesktopElementFlowPropertyKeys.DesktopElement;
        }

        /// <summary>
        /// Reported as None whatever key or flags the constructors passed to the base.
        /// </summary>
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;

        public List<IFlowPropertyM> FlowProperties { get; set; }
    }

    /// <summary>
    /// Block for executing pattern methods on desktop element
    /// </summary>
    public class DesktopElementExecutePattenBlockFlowProperty : DataTypeFlowProperty<LDesktopElement>, IBlockFlowPropertyM
    {

        /// <summary>
        /// Leaves FlowProperties null; only the public constructor creates the list.
        /// </summary>
        protected DesktopElementExecutePattenBlockFlowProperty() // NOSONAR
        {
            
        }

        /// <summary>
        /// Children in order: a new untyped desktop element block, then patternMethods.
        /// patternMethods is supplied by the caller rather than built here.
        /// </summary>
        public DesktopElementExecutePattenBlockFlowProperty(IBuildingBlockM parentBuildingBlock, DictionaryContentBlockFlowProperty patternMethods, bool isMain = true) : base(parentBuildingBlock, DesktopElementExecutePattenBlockFlowPropertyKeys.ExecutePatternMethodBlock, FlowPropertyType.Value, isMain)
        {
            FlowProperties = new List<IFlowPropertyM>();
            var nestedFlowProperty =
                new DesktopElementBlockFlowProperty(parentBuildingBlock, isMain);
            FlowProperties.AddFlowProperty(this, nestedFlowProperty, patternMethods);
        }

        
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;

        public List<IFlowPropertyM> FlowProperties { get; set; }
    }
}

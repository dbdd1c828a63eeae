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
    /// Main block for web element
    /// </summary>
    public class WebElementBlockFlowProperty : DataTypeFlowProperty<LWebElement>, IBlockFlowPropertyM
    {

        /// <summary>
        /// Leaves FlowProperties null; only the public constructors create the list.
        /// </summary>
        private WebElementBlockFlowProperty() // NOSONAR
        {

           
        }



        /// <summary>
        /// Normal creation
        /// </summary>
        /// <param name="parentBuildingBlock"></param>
        /// <param name="isMain"></param>
        public WebElementBlockFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true) : base(parentBuildingBlock, WebElementBlockFlowPropertyKeys.WebElementBlock, FlowPropertyType.Value, isMain)
        {
            
            // Built without a typed key, under the fixed WebElementBlock key.
            var nestedFlowProperty = new WebElementFlowProperty( parentBuildingBlock, isMain);
            FlowProperties = new List<IFlowPropertyM>();
            FlowProperties.AddFlowProperty(this, nestedFlowProperty);
        }


        /// <summary>
        /// Used when instaciated typed blocks with typed keys
        /// </summary>
        /// <param name="parentBuildingBlock"></param>
        /// <param name="key"></param>
        /// <param name="isMain"></param>
        public WebElementBlockFlowProperty(IBuildingBlockM parentBuildingBlock, WebElementBlockFlowPropertyKeys key, bool isMain = true) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            // The inner element's key follows the block key, so drag-from and drag-to blocks get
            // matching inner keys.
            var innerKey = GetWebElementFlowPropertyKey(key);
            var nestedFlowProperty = new WebElementFlowProperty(parentBuildingBlock, innerKey, isMain);
            FlowProperties = new List<IFlowPropertyM>();
            FlowProperties.AddFlowProperty(this, nestedFlowProperty);
        }


        /// <summary>
        /// Drag-from and drag-to block keys map to their counterparts. Every other block key,
        /// including WebElementBlock, falls back to WebElement.
        /// </summary>
        private WebElementFlowPropertyKeys GetWebElementFlowPropertyKey(WebElementBlockFlowPropertyKeys blockKey)
        {
            if (blockKey == WebElementBlockFlowPropertyKeys.DragFromWebElementBlock)
                return WebElementFlowPropertyKeys.DragFromWebElement;
            if (blockKey == WebElementBlockFlowPropertyKeys.DragToWebElementBlock)
                return WebElementFlowPropertyKeys.DragToWebElement;
            return WebElementFlowPropertyKeys.WebElement;
        }

        /// <summary>
        /// Reported as None whatever key or flags the constructors passed to the base.
        /// </summary>
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;

        public List<IFlowPropertyM> FlowProperties { get; set; }
    }
}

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
    /// Block that can execute multiple methods with desktop element based on settings
    /// </summary>
    public class UseDesktopWindowMethodBlockFlowProperty : FlowPropertyBase, IBlockFlowPropertyM
    {
        /// <summary>
        /// The parameterless path sets CanHaveValue but leaves FlowProperties null.
        /// </summary>
        protected UseDesktopWindowMethodBlockFlowProperty()
        {
            CanHaveValue = true;
        }
        public UseDesktopWindowMethodBlockFlowProperty(IBuildingBlockM parentBuildingBlock, UseDesktopWindowMethodBlockFlowPropertyKeys key, bool isMain = true) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            FlowProperties = new List<IFlowPropertyM>();


            CanHaveValue = true;
            // Children keep this order: method dictionary, condition dictionary, then the
            // single-line text. All three receive the block's isMain.
            FlowProperties.AddFlowProperty(this, 
                    // used to determine method of executions for child flows
                    new DictionaryFlowProperty(parentBuildingBlock, 
                        "UseDesktopWindowMethod", 
                        DictionaryFlowPropertyKeys.UseDesktopWindowMethod, 
                        isMain, 
                        false),

                    new DictionaryFlowProperty(parentBuildingBlock, 
                        "UseDesktopWindowCondition", 
                        DictionaryFlowPropertyKeys.UseDesktopWindowCondition, 
                        isMain, 
                        false),

                // used on at index as index 
                    new TextFlowProperty(parentBuildingBlock, 
                        TextFlowPropertyKeys.Text, 
                        isMain) { IsInSingleLine = true });
        }


        /// <summary>
        /// Only the Key string changes. Children created from the original key are left as they
        /// are.
        /// </summary>
        public void SetNewKey(UseDesktopWindowMethodBlockFlowPropertyKeys key)
        {
            Key = key.Key;
        }

        public List<IFlowPropertyM> FlowProperties { get; set; }
    }

    /// <summary>
    /// Block holding desktop window methods
    /// </summary>
    public class UseDesktopWindowMethodsBlockFlowProperty: FlowPropertyBase, IBlockFlowPropertyM
    {
        /// <summary>
        /// Leaves FlowProperties null; only the public constructor creates the list.
        /// </summary>
        protected UseDesktopWindowMethodsBlockFlowProperty()
        {
            CanHaveValue = true;
        }
        public UseDesktopWindowMethodsBlockFlowProperty(IBuildingBlockM parentBuildingBlock, UseDesktopWindowMethodsBlockFlowPropertyKeys key, bool isMain = true) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            // Starts empty. Unlike the single-method block, this constructor adds no children.
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = true;
        }
        public List<IFlowPropertyM> FlowProperties { get; set; }
    }
}

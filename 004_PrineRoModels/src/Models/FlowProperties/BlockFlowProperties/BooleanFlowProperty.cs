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
    /// Boolean block. Used for switch purposes to transform boolean value to true/false feeding child inputs
    /// </summary>
    public class BooleanBlockFlowProperty : FlowPropertyBase, IBlockFlowPropertyM
    {
        public List<IFlowPropertyM> FlowProperties { get; set; }
        /// <summary>
        /// Key of the false child; stays null when no false child is given.
        /// </summary>
        public string FalsePropertyKey { get; set; }
        /// <summary>
        /// Holds the key of the true child; stays null when no true child is given.
        /// </summary>
        public string NumberPropertyKey { get; set; }

        /// <summary>
        /// Taken from booleanKey, which also keys the boolean child.
        /// </summary>
        public string BooleanPropertyKey { get; set; }

        /// <summary>
        /// Derived parameterless constructors run this, so they also get CanHaveValue false with
        /// FlowProperties null.
        /// </summary>
        protected BooleanBlockFlowProperty()
        {
            CanHaveValue = false;
        }

        public BooleanBlockFlowProperty(IBuildingBlockM parentBuildingBlock, IFlowPropertyKeys key, BooleanFlowPropertyKeys booleanKey, ConnectorDirectionEnum booleanConnectorDirection, IFlowPropertyM trueFlowPropertyM, IFlowPropertyM falseFlowPropertyM,  bool defaultValue, bool isMain = false) : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = false;
            BooleanPropertyKey = booleanKey.Key;

            FlowProperties = new List<IFlowPropertyM>();
            // The boolean child is always added first, ahead of the true and false children.
            var booleanFlowProperty = new BooleanFlowProperty(parentBuildingBlock, booleanConnectorDirection, booleanKey, defaultValue, isMain);
            FlowProperties.AddFlowProperty(this, booleanFlowProperty);


            // Either branch may be null. In that case no child is added and its key property stays
            // null. BooleanSignal and BooleanTypeText both pass null for the true branch.
            if (trueFlowPropertyM != null)
            {
                NumberPropertyKey = trueFlowPropertyM.Key;
                FlowProperties.AddFlowProperty(this, trueFlowPropertyM);
            }
            if (falseFlowPropertyM != null)
            {
                FalsePropertyKey = falseFlowPropertyM.Key;
                FlowProperties.AddFlowProperty(this, falseFlowPropertyM);
            }

            
        }

    }

    /// <summary>
    /// Boolean named block, that has text fields with direction of inputs. Also java script block when there is conditional
    /// </summary>
    public class BooleanTypeTextBlockFlowProperty : BooleanBlockFlowProperty
    {
        /// <summary>
        /// Runs the base parameterless constructor, so CanHaveValue is false and FlowProperties
        /// null.
        /// </summary>
        private BooleanTypeTextBlockFlowProperty()
        {

        }

        /// <summary>
        /// Condition block with default character processing that will be used for default javascript condition
        /// </summary>
        /// <param name="parentBuildingBlock"></param>
        /// <param name="booleanKey"></param>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <param name="isMain"></param>
        /// <param name="filterCaptureKeystrokes"></param>
        public BooleanTypeTextBlockFlowProperty(IBuildingBlockM parentBuildingBlock, BooleanFlowPropertyKeys booleanKey, BooleanNumberBlockFlowPropertyKeys key, bool defaultValue = false, bool isMain = false, bool filterCaptureKeystrokes = false) : base(parentBuildingBlock, key, booleanKey, ConnectorDirectionEnum.Both, null, new TypeTextBlockFlowProperty(parentBuildingBlock, TypeTextBlockFlowPropertyKeys.Text, true, filterCaptureKeystrokes, true, false, false, true, null, isMain, false), defaultValue, isMain) {}
    }
}

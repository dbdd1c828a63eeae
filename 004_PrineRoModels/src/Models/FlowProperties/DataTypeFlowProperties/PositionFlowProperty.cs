using System.ComponentModel;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Screen position that connects only as an output. It also records how the position is
    /// captured.
    /// </summary>
    public class PositionFlowProperty : DataTypeFlowProperty<LPosition>
    {
        protected PositionFlowProperty()
        {
            CanHaveValue = true;
        }

        /// <summary>
        /// With the defaults this is a captured point, is not a result, and is not main.
        /// </summary>
        public PositionFlowProperty(IBuildingBlockM parentBuildingBlock, PositionFlowPropertyKeys key, bool isResult = false, bool isMain = false,CaptureTypeEnum captureType=CaptureTypeEnum.Point, bool isCapturePosition=true) 
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
            IsResult = isResult;
            CaptureType = captureType;
            IsCapturePosition = isCapturePosition;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.Output; }
        }

        [DefaultValue(false)]
        public bool IsResult { get; set; }
        
        /// <summary>
        /// The initializer is needed because the attribute does not assign true. Without it, the
        /// parameterless constructor would leave false.
        /// </summary>
        [DefaultValue(true)]
        public bool IsCapturePosition { get; set; }=true;

        /// <summary>
        /// The parameterless constructor never assigns this, so it keeps the enum's default value
        /// rather than the one named here.
        /// </summary>
        [DefaultValue(CaptureTypeEnum.Point)]
        public CaptureTypeEnum CaptureType { get; set; }


    }
}

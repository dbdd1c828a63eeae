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
    /// Base type text block that is included in TextFlowproperty, TypeTextFlowProperty and FormattedTextFlowProperty
    /// </summary>
    public class BaseTypeTextBlockFlowProperty : DataTypeFlowProperty<LText>, IBlockFlowPropertyM
    {

        public bool IsAddFieldVisible { get; set; }
        // Swhich for visibility of inser token button
        public bool IsInsertTokenHide { get; set; }
        public bool FilterCaptureKeystrokes { get; set; }

        /// <summary>
        /// Leaves FlowProperties null; only the public constructors create the list.
        /// </summary>
        protected BaseTypeTextBlockFlowProperty() // NOSONAR
        {
            
        }
        /// <summary>
        /// The base always receives false for isMain. IsMain is assigned from the argument only
        /// afterwards, so anything the base constructor derives from it sees false.
        /// </summary>
        public BaseTypeTextBlockFlowProperty(IBuildingBlockM parentBuildingBlock, TypeTextBlockFlowPropertyKeys key, bool isInsertTokenHide = false, bool isAddFieldVisible = true, bool isMain = false, bool filterCaptureKeystrokes = false) : base(parentBuildingBlock, key, FlowPropertyType.Value, false)
        {

            FlowProperties = new List<IFlowPropertyM>();

            IsInsertTokenHide = isInsertTokenHide;
            IsAddFieldVisible = isAddFieldVisible;
            FilterCaptureKeystrokes = filterCaptureKeystrokes;
            CanHaveValue = true;
            IsMain = isMain;
        }

        /// <summary>
        /// Same rule as the other constructor, with an explicit connector direction handed to the
        /// base.
        /// </summary>
        public BaseTypeTextBlockFlowProperty(IBuildingBlockM parentBuildingBlock, TypeTextBlockFlowPropertyKeys key, ConnectorDirectionEnum connectorDirection, bool isInsertTokenHide = false, bool isAddFieldVisible = true, bool isMain = false, bool filterCaptureKeystrokes = false) : base(parentBuildingBlock, key, connectorDirection, FlowPropertyType.Value, false)
        {

            FlowProperties = new List<IFlowPropertyM>();
            IsInsertTokenHide = isInsertTokenHide;
            IsAddFieldVisible = isAddFieldVisible;
            FilterCaptureKeystrokes = filterCaptureKeystrokes;
            CanHaveValue = true;
            IsMain = isMain;
        }

        /// <summary>
        /// Reported as None whatever direction the second constructor passed to the base.
        /// </summary>
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;

        public List<IFlowPropertyM> FlowProperties { get; set; }
    }
}

using System.Collections.Generic;
using System.ComponentModel;
using PrineRo.Models.Constants;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Column-list block whose sub-fields are kept in FlowProperties. The block reports no
    /// connector direction of its own.
    /// </summary>
    public class ColumnsBlockFlowProperty : DataTypeFlowProperty<LSignal>, IBlockFlowPropertyM
    {

        /// <summary>
        /// Sets only CanHaveValue, so FlowProperties stays null and IsVisibleRefresh stays false.
        /// </summary>
        private ColumnsBlockFlowProperty()
        {
            CanHaveValue = false;
        }

        public ColumnsBlockFlowProperty(IBuildingBlockM parentBuildingBlock,
            FlowPropertyType propertyType,
            ColumnsBlockFlowPropertyKeys key,
            ConnectorDirectionEnum connectorDirection,
            bool canHaveValue = false,
            bool isMain = false,
            bool isVisibleRefresh = true)
            : base(parentBuildingBlock, key, connectorDirection, FlowPropertyType.Value, isMain)
        {
            // DefaultValue(true) is metadata only and assigns nothing, so the value has to be set
            // here.
            IsVisibleRefresh = isVisibleRefresh;

            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = canHaveValue;
        }

        #region [ Properties ]

        public List<IFlowPropertyM> FlowProperties { get; set; }

        #endregion [ Properties ]

        public bool IsAddFieldVisible { get; set; }

        [DefaultValue(true)]
        public bool IsVisibleRefresh { get; set; }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            // Returns None whatever direction was passed to the constructor.
            get { return ConnectorDirectionEnum.None; }
        }
    }

    /// <summary>
    /// Tabular variant typed on LFile. Unlike the column-list block, it can always hold a value and
    /// is main by default.
    /// </summary>
    public class TabularColumnsBlockFlowProperty : DataTypeFlowProperty<LFile>, IBlockFlowPropertyM
    {

        protected TabularColumnsBlockFlowProperty()
        {
            CanHaveValue = true;
        }


        public TabularColumnsBlockFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true)
            : base(parentBuildingBlock, TabularColumnsBlockFlowPropertyKeys.TabularColumnsBlock, FlowPropertyType.Value, isMain)
        {

            // Starts empty, so callers get a list rather than null.
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.None; }
        }

        #region [ Properties ]

        public List<IFlowPropertyM> FlowProperties { get; set; }

        #endregion [ Properties ]
    }
}

using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.Abstractions.FlowProperties
{
    /// <summary>
    /// Flow property whose connectors are typed by TDataType. The keyed constructors create those
    /// connectors as soon as the base is set up.
    /// </summary>
    public abstract class DataTypeFlowProperty<TDataType> :
        FlowPropertyBase<TDataType>
        where TDataType : LSignal
    {
        #region Methods
        /// <summary>
        /// The constructors read this before the subclass constructor body runs. An override must
        /// not depend on state set in that body.
        /// </summary>
        protected abstract Constants.ConnectorDirectionEnum ConnectorDirection { get; }

        /// <summary>
        /// Creates no connectors.
        /// </summary>
        protected DataTypeFlowProperty()
            : base()
        { }

        protected DataTypeFlowProperty(IBuildingBlockM parentBuildingBlock,
           IFlowPropertyKeys key,
           Constants.FlowPropertyType propertyType = Constants.FlowPropertyType.Value,
           bool isMain = false)
           : base(parentBuildingBlock, key, propertyType, isMain)
        {
            CreateConnector();
        }

        protected DataTypeFlowProperty(IBuildingBlockM parentBuildingBlock,
            IFlowPropertyKeys key,
            Constants.ConnectorDirectionEnum connectorDirection,
            Constants.FlowPropertyType propertyType = Constants.FlowPropertyType.Value,
            bool isMain = false)
            : base(parentBuildingBlock, key, propertyType, isMain)
        {
            CreateConnector(connectorDirection);
        }

        /// <summary>
        /// Overriding either CreateConnector changes which connectors every keyed constructor
        /// builds.
        /// </summary>
        protected virtual void CreateConnector()
        { this.CreateConnector(ConnectorDirection); }

        #endregion Methods

        #region Properties

        protected virtual void CreateConnector(Constants.ConnectorDirectionEnum connectorDirection)
        {
            this.CreateConnector<TDataType>(connectorDirection);
        }

        #endregion Properties
    }
}

using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Database connection
    /// </summary>
    public class DatabaseConnectionFlowProperty : DataTypeFlowProperty<LText>
    {
        /// <summary>
        /// Parameterless constructor. It sets CanHaveValue the same way the public constructor
        /// does.
        /// </summary>
        protected DatabaseConnectionFlowProperty()
        {
            CanHaveValue = true;
        }

        /// <summary>
        /// The key is fixed, so a block can only tell two of these apart by position. isMain
        /// defaults to true.
        /// </summary>
        public DatabaseConnectionFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true) : base(parentBuildingBlock,
            DatabaseConnectionFlowPropertyKeys.DatabaseConnection, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.None; }
        }

    }
}

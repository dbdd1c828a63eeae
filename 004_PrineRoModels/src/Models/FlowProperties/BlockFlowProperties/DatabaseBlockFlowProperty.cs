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
    /// Database block holding a connection, a query text field and a columns block.
    /// </summary>
    public class DatabaseBlockFlowProperty : DataTypeFlowProperty<LText>, IBlockFlowPropertyM
    {


        /// <summary>
        /// Leaves FlowProperties null; only the other constructor creates the list.
        /// </summary>
        protected DatabaseBlockFlowProperty()
        {
            CanHaveValue = true;
        }

        /// <summary>
        /// Main db block
        /// </summary>
        /// <param name="parentBuildingBlock"></param>
        /// <param name="isMain"></param>
        public DatabaseBlockFlowProperty(IBuildingBlockM parentBuildingBlock, bool isMain = true) : base(parentBuildingBlock, DatabaseBlockFlowPropertyKeys.DatabaseBlock, FlowPropertyType.Value, isMain)
        {
            FlowProperties = new List<IFlowPropertyM>();
            CanHaveValue = true;

            // Children keep this order: connection, query, columns. The query child uses the Query
            // key, and the columns child has no connector.
            FlowProperties.AddFlowProperty(this,
                new DatabaseConnectionFlowProperty( parentBuildingBlock, isMain), new TypeTextBlockFlowProperty(parentBuildingBlock, TypeTextBlockFlowPropertyKeys.Query,false, false, true, false,  true, false, null, true, false),
                new ColumnsBlockFlowProperty(parentBuildingBlock, FlowPropertyType.Value, ColumnsBlockFlowPropertyKeys.Columns, ConnectorDirectionEnum.None, false, true, true));
        }

        /// <summary>
        /// Reported as None whatever the base would otherwise give.
        /// </summary>
        protected override ConnectorDirectionEnum ConnectorDirection => ConnectorDirectionEnum.None;

        public List<IFlowPropertyM> FlowProperties { get; set; }
    }
}

using System;

using PrineRo.Models.BusinessModels.Connectors;
using PrineRo.Models.Constants;
using PrineRo.Models.Metadata;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.BusinessModels.Abstractions
{
    /// <summary>
    /// A block property whose value can come from a linked input connector.
    /// </summary>
    public interface IFlowPropertyBusinessModel
    {
        Guid Id { get; }

        string Key { get; }

        FlowPropertyBase Source { get; }

        FlowPropertyType PropertyType { get; }

        /// <summary>
        /// Settable value that holds the property's value while a run is in progress.
        /// </summary>
        LSignal RuntimeValue { get; set; }

        /// <summary>
        /// Settable link back to the owning block; kept in step with AddFlowProperty by the caller.
        /// </summary>
        IBuildingBlockBusinessModel ParentBuildingBlock { get; set; }

        IInputConnectorBM InputConnector { get; set; }

        IOutputConnectorBM OutputConnector { get; set; }

        bool HasValueFromInput { get; }
    }
}

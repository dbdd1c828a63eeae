using PrineRo.Models.BusinessModels.Abstractions;
using System;

namespace PrineRo.Models.BusinessModels.Connectors
{
    /// <summary>
    /// Common base of input and output connectors; ValueType is the Type of value it carries.
    /// </summary>
    public interface IConnectorBM
    {
        Guid Id { get; }

        IFlowPropertyBusinessModel ParentFlowProperty { get; set; }

        Type ValueType { get; }
    }
}

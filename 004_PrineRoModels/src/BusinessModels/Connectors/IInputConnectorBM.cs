using System.Collections.Generic;

namespace PrineRo.Models.BusinessModels.Connectors
{
    /// <summary>
    /// Input side of a link; ConnectedTo lists the outputs joined to it.
    /// </summary>
    public interface IInputConnectorBM : IConnectorBM
    {
        IEnumerable<IOutputConnectorBM> ConnectedTo { get; }

        void ConnectTo(IOutputConnectorBM targetConnector);
    }
}

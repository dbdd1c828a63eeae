using System.Collections.Generic;

namespace PrineRo.Models.BusinessModels.Connectors
{
    /// <summary>
    /// Output side of a link; ConnectedTo lists the inputs it feeds.
    /// </summary>
    public interface IOutputConnectorBM : IConnectorBM
    {
        IEnumerable<IInputConnectorBM> ConnectedTo { get; }

        void ConnectTo(IInputConnectorBM targetConnector);
    }
}

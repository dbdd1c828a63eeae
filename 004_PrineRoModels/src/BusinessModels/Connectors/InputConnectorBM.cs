using PrineRo.Models.BusinessModels.Abstractions;
using System;
using System.Collections.Generic;

namespace PrineRo.Models.BusinessModels.Connectors
{
	/// <summary>
	/// Input end of a link between steps in a flow. It may list several outputs.
	/// </summary>
	public sealed class InputConnectorBM : IInputConnectorBM
	{
		private readonly List<IOutputConnectorBM> connectedTo;

		public InputConnectorBM(Guid id, Type valueType)
		{
			this.Id = id;
			this.ValueType = valueType;
			this.connectedTo = new List<IOutputConnectorBM>();
		}

		public Guid Id { get; }
		public Type ValueType { get; }
		public IFlowPropertyBusinessModel ParentFlowProperty { get; set; }
		public IEnumerable<IOutputConnectorBM> ConnectedTo => this.connectedTo;

		/// <summary>
		/// Only appends. There is no check for duplicates or matching ValueType, and the output's
		/// own list is not updated.
		/// </summary>
		public void ConnectTo(IOutputConnectorBM targetConnector)
		{
			this.connectedTo.Add(targetConnector);
		}
	}
}

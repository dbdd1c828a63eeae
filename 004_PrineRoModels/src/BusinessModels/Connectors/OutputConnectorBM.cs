using System;
using System.Collections.Generic;
using PrineRo.Models.BusinessModels.Abstractions;

namespace PrineRo.Models.BusinessModels.Connectors
{
	/// <summary>
	/// Output end of a link between steps in a flow. One output can feed many inputs.
	/// </summary>
	public sealed class OutputConnectorBM : IOutputConnectorBM
	{
		private readonly List<IInputConnectorBM> connectedTo;

		public OutputConnectorBM(Guid id, Type valueType)
		{
			this.Id = id;
			this.ValueType = valueType;
			this.connectedTo = new List<IInputConnectorBM>();
		}

		public Guid Id { get; }
		public IFlowPropertyBusinessModel ParentFlowProperty { get; set; }
		public Type ValueType { get; }
		public IEnumerable<IInputConnectorBM> ConnectedTo => this.connectedTo;

		#region Implementation of IOutputConnectorBM

		/// <summary>
		/// Only appends. The same input can be added twice, ValueType is not compared, and the
		/// input's own ConnectedTo is left unchanged.
		/// </summary>
		public void ConnectTo(IInputConnectorBM targetConnector)
		{
			this.connectedTo.Add(targetConnector);
		}

		#endregion
	}
}

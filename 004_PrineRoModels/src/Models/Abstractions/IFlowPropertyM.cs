using System;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.Abstractions
{
	public interface IFlowPropertyM
	{
		/// <summary>
		/// Gets and sets flow property id.
		/// </summary>
		Guid Id { get; set; }

		/// <summary>
		/// Gets key of flow property.
		/// </summary>
		string Key { get; }

		/// <summary>
		/// Gets a value indicating whether property is main.
		/// Main properties cannot be removed.
		/// </summary>
		bool IsMain { get; }
		/// <summary>
		/// Value and connector contract of one property of a block.
		/// </summary>
		FlowPropertyType PropertyType { get; }
		IBuildingBlockM ParentBuildingBlock { get; set; }
		IFlowPropertyM ParentFlowProperty { get; set; }
		string ResourceKey { get; }

		ConnectorM InputConnector { get; set; }
		ConnectorM OutputConnector { get; set; }
		bool HasInputConnector { get; }
		bool HasOutputConnector { get; }
		bool CanHaveValue { get; set; }
		LSignal EditorValue { get; set; }
		LSignal DefaultValue { get; set; }
		Type ValueType { get; }

		/// <summary>
		/// The Create methods add a connector for the given value type. The Input and Output forms
		/// return the property, so calls can be chained.
		/// </summary>
		void CreateConnector<T>(ConnectorDirectionEnum direction) where T : LSignal;
		IFlowPropertyM CreateInputConnector<T>() where T : LSignal;
		IFlowPropertyM CreateOutputConnector<T>() where T : LSignal;
		IFlowPropertyM CreateInputConnector(Type valueType);
		IFlowPropertyM CreateOutputConnector(Type valueType);
	}
}

using System.Collections.Generic;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.Abstractions
{
	/// <summary>
	/// A flow property that groups child flow properties of any kind.
	/// </summary>
	public interface IBlockFlowPropertyM : IFlowPropertyM
	{
		List<IFlowPropertyM> FlowProperties { get; }
	}

	/// <summary>
	/// A flow property that groups typed child flow properties.
	/// </summary>
	public interface IBlockFlowPropertyM<TFlowProperty> : IFlowPropertyM
	where TFlowProperty : IFlowPropertyM
	{
		/// <summary>
		/// Gets flow properties.
		/// </summary>
		List<TFlowProperty> FlowProperties { get; }
	}
}

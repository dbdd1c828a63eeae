namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Whether a flow property carries a value, execution flow, or both.
	/// </summary>
	public enum FlowPropertyType
	{
		Unasigned,
		Value,
		Execution,
		ValueExecution,
		ParameterBound
	}
}

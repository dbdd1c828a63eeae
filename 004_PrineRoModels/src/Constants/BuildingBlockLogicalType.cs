namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Logical kind of a building block: execution, function, module, or execution that can be
	/// updated.
	/// </summary>
	public enum BuildingBlockLogicalType
	{
		Execution,
		Function,
		Module,
		ExecutionUpdatable,
	}
}

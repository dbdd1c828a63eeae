namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Which side of a property carries a connector. Both means input and output.
	/// </summary>
	public enum ConnectorDirectionEnum
	{
		Input,
		Output,
		None,
		Both
	}
}

namespace PrineRo.Models.Models.Abstractions
{
	/// <summary>
	/// A flow property that has an editable title.
	/// </summary>
	public interface IFlowPropertyTitledM
	{
		string Title { get; set; }
	}
}

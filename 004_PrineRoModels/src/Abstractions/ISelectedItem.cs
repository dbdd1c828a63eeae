namespace PrineRo.Models.Abstractions
{
	public interface ISelectedItem
	{
		/// <summary>
		/// Read and write, so the selected state can be changed from outside.
		/// </summary>
		bool IsSelected { get; set; }
	}
}

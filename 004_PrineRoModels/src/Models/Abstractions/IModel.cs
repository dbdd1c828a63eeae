using System.Runtime.CompilerServices;

namespace PrineRo.Models.Models.Abstractions
{
	public interface IModel
	{
		/// <summary>
		/// CallerMemberName fills in the calling member's name when no name is given.
		/// </summary>
		void OnPropertyChanged([CallerMemberName] string propertyName = null);
	}
}

using PrineRo.Models.Models;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Abstractions
{
	/// <summary>
	/// Variables stored by name and read back by that name.
	/// </summary>
	public interface IPermanentVariablesWorker
	{
		LSignal Get(string name);
		void Set(string name, LSignal value);
	}
}

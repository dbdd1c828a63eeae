using System.Collections;
using System.Collections.Generic;

namespace PrineRo.Models.Models.Abstractions
{
	/// <summary>
	/// Asset exposing child items as an untyped list.
	/// </summary>
	public interface IHierarchyAsset
	{
		IList Children { get; }
	}
}

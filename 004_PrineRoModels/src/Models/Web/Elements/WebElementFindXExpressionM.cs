using System.Collections.Generic;
using PrineRo.Models.Models.Abstractions.Elements;
using PrineRo.Models.Models.Web.XPath;


namespace PrineRo.Models.Models.Web.Elements
{
	/// <summary>
	/// Holds the locating strategies and the dynamic fields for an element. The constructor stores
	/// both lists as given.
	/// </summary>
	public class WebElementFindXExpressionM : BaseElementHierarchyItemM
	{
		public WebElementFindXExpressionM() { }

		public WebElementFindXExpressionM(List<XPathWebItem> strategies, List<WebItemDynamicFieldsModel> fields)
		{
			Strategies = strategies;
			Fields = fields;
		}

		public List<XPathWebItem> Strategies { get; set; }

		public IReadOnlyList<WebItemDynamicFieldsModel> Fields { get; set; }
	}
}

using PrineRo.Models.Models.Abstractions.Elements;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;


namespace PrineRo.Models.Models.Web.Elements
{
	public class WebElementM : BaseElementM
	{
		/// <summary>
		/// Not serialized. It reads FindCondition, so FindCondition must be set first.
		/// </summary>
		[JsonIgnore] public override IEnumerable<BaseItemDynamicFieldsModel> Fields => FindCondition.Fields;

		public WebElementFindXExpressionM FindCondition { get; set; }
		public string Uri { get; set; }
	}
}

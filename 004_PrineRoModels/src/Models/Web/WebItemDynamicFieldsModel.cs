using PrineRo.Models.Models.Abstractions.Elements;

namespace PrineRo.Models.Models.Web
{
    /// <summary>
    /// Represents web item dynamic fields model.
    /// </summary>
    public class WebItemDynamicFieldsModel : BaseItemDynamicFieldsModel<WebItemDynamicFieldsModel>
    {
    }
}

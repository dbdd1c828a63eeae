namespace PrineRo.Entities.UIElements.Web
{
    public class WebElementHierarchy : BaseAsset
    {
    }
}

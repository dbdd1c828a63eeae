namespace PrineRo.Entities
{
    public class FlowTreeItemUsageInfo : BaseAsset
    {
    }
}

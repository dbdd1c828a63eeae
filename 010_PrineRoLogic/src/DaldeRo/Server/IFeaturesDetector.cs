using PrineRo.Logic.DaldeRo.Shared;

namespace PrineRo.Logic.DaldeRo.Server
{
    public interface IFeaturesDetector
    {
        SupportedFeatures Detect();
    }
}

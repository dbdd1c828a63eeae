using System.Threading;

using PrineRo.Logic.DaldeRo.Server;
using PrineRo.Logic.DaldeRo.Server.Exceptions;
using PrineRo.Logic.DaldeRo.Shared;
using PrineRo.OSX.Adapter.Infrastructure;

namespace PrineRo.OSX.Adapter.Daemon
{
    internal sealed class FeaturesDetector : IFeaturesDetector
    {
        const int MaxConcurrentDetections = 20;
        private int _detections;

        public FeaturesDetector()
        {
            _detections = 0;
        }

        public SupportedFeatures Detect()
        {
            try
            {
                // The counter is incremented before the check and always decremented in finally,
                // so a rejected call does not leave the count raised.
                if (Interlocked.Increment(ref _detections) >= MaxConcurrentDetections)
                {
                    throw new DetectionException(DetectionException.ErrorCode.Locked);
                }
                var devicesWithModes = InteropHelper.GetDisplayDevicesWithModes();
                return new SupportedFeatures(InteropHelper.SystemType, devicesWithModes);
            }
            finally
            {
                Interlocked.Decrement(ref _detections);
            }

        }
    }
}

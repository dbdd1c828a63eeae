using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;
using PrineRo.DB.Manager.Upgrader.KeyframeDBUpgrader.Workers;

namespace PrineRo.DB.Manager.Upgrader.KeyframeDBUpgrader
{
    /// <summary>
    /// Registers the keyframe database upgrade workers in version order.
    /// </summary>
    public class KeyframeDBUpgrader : BaseUpgrader<IKeyframeDBContext>
    {
        public KeyframeDBUpgrader()
        {
            RegisterUpgraders(new KeyframeDBUpgraderWorkerV12());
        }
    }
}

using PrineRo.Base.DB;
using PrineRo.DB.Manager.Upgrader.Abstractions;

namespace PrineRo.DB.Manager.Upgrader.MediaDBUpgrader
{
    /// <summary>
    /// Registers no workers, so the media database has no versioned upgrades beyond its base
    /// behaviour.
    /// </summary>
    public class MediaDBUpgrader : BaseUpgrader<IMediaDBContext>
    {
    }
}

using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Environments
{
    /// <summary>
    /// The row shared by every environment kind; each kind keeps its own fields in a table of the same Id.
    /// </summary>
    public class EnvironmentInfo : Asset
    {
        public EnvironmentConnectionType ConnectionType { get; set; }

        public bool IsDisabled { get; set; }
    }
}

using System.ComponentModel;

namespace PrineRo.Entities.Audit.Enums
{
    public enum LicenseType
    {
        /// <summary>
        /// Values count up from 0 in listed order, so inserting a member renumbers the rest.
        /// </summary>
        [Description("Light")] Light = 0,
        [Description("Professional")] Professional,
        [Description("Stand-alone")] StandAlone,
        [Description("Agents seat based")] AgentsSeatBased
    }
}

using System;

namespace PrineRo.Entities.Enums
{
    /// <summary>
    /// Run result as shown on dashboards and reports; a report filter ORs the statuses it shows.
    /// </summary>
    [Flags]
    public enum AggregationStatusEnum
    {
        NA = 1,
        Running = 2,
        Passed = 4,
        Failed = 8,
        Inconclusive = 16,
        Done = 32
    }
}

namespace PrineRo.Entities.Enums
{
    /// <summary>
    /// What a widget counts: run statuses, run times or the latest tests.
    /// </summary>
    public enum AggregationTypeEnum
    {
        Status = 0,
        Time,
        Test
    }

    public enum AggregationPeriodEnum
    {
        Minutes = 0,
        Hours,
        Days,
        Weeks
    }

    public enum TimespanEnum
    {
        All = 0,
        Today,
        ThisWeek,
        ThisMonth
    }
}

namespace PrineRo.Entities.Schedules
{
    /// <summary>
    /// Events written to a schedule's history.
    /// </summary>
    public enum RunScheduleEventEnum
    {
        CreateTime,
        Edited,
        Enabled,
        Disabled,
        FlowsHasBeenRemoved,
        EnvironmentsHasBeenRemoved
    }
}

namespace PrineRo.Entities.Schedules
{
    public enum RunScheduleRepeatEnum
    {
        /// <summary>
        /// None is 0, the default of an unset Repeat.
        /// </summary>
        None,
        Interval,
        AfterPreviousFinishes
    }
}

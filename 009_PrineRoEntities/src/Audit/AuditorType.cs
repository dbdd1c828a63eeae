namespace PrineRo.Entities.Audit
{
    /// <summary>
    /// Who made an audited change.
    /// </summary>
    public enum AuditorType
    {
        User = 0,
        Controller,
        Scheduler,
        Schedule = Scheduler
    }
}

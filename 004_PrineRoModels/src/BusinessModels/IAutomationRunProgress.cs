namespace PrineRo.Models.BusinessModels
{
    /// <summary>
    /// Receives a keyframe for each progress report of an automation run.
    /// </summary>
    public interface IAutomationRunProgress
    {
        void Report(AutomationRunItemKeyframeBM keyframe);
    }
}

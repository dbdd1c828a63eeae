namespace PrineRo.Entities.Constants
{
    /// <summary>
    /// Status of a flow run.
    /// </summary>
    public enum FlowStatusEnum
    {
        NoStatus = 0,
        Connecting = 2,
        Connected = 3,
        Running = 4,
        Passed = 5,
        Failed = 6,
        Timeout = 7,
        Inconclusive = 8,
        Cancelled = 9,
        Error = 10,
        Done = 11
    }
}

namespace PrineRo.OSX.Adapter.Infrastructure.Messages
{
    /// <summary>
    /// Carries a native error code reported for a frame.
    /// </summary>
    internal sealed class FrameErrorMessage
    {
        public ltagent.lt_error Error { get; }

        public FrameErrorMessage(ltagent.lt_error error)
        {
            Error = error;
        }
    }
}

namespace Calvanix.Common.Global.Messages
{
    /// <summary>
    /// Public constructor allows extra instances, so compare with Instance by reference only if
    /// callers use it.
    /// </summary>
    public sealed class SuccessMessage
    {
        public SuccessMessage()
        {
        }
        /// <summary>
        /// Gets an instance of <see cref="SuccessMessage"/> indicating a successful execution
        /// </summary>
        public static readonly SuccessMessage Instance = new SuccessMessage();
    }
}

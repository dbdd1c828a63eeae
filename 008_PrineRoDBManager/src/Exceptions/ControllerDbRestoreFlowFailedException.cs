using System;

namespace PrineRo.DB.Manager.Exceptions
{
    /// <summary>
    /// Carries the failing cause as the inner exception; this type offers no message-only
    /// constructor.
    /// </summary>
    public class ControllerDbRestoreFlowFailedException : Exception
    {
        public ControllerDbRestoreFlowFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

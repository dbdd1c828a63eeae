using System;

namespace PrineRo.Models.Exceptions
{
    /// <summary>
    /// Error for a desktop strategy that cannot be used; carries a message only.
    /// </summary>
    public class InvalidDesktopStrategyException : Exception
    {
        public InvalidDesktopStrategyException(string message) : base(message)
        {
        }
    }
}

using System;

namespace PrineRo.Common.Exceptions
{
    /// <summary>
    /// Takes a message and, optionally, the underlying cause.
    /// </summary>
    public class ClipboardException : Exception
    {
        public ClipboardException(string message) : base(message)
        {
        }

        public ClipboardException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

using System;

namespace PrineRo.Common.Exceptions
{
    /// <summary>
    /// Takes either no message or a message.
    /// </summary>
    public class UnautorizedWindowAccessException : Exception
    {
        public UnautorizedWindowAccessException()
        {

        }

        public UnautorizedWindowAccessException(string message) : base(message)
        {

        }
    }
}

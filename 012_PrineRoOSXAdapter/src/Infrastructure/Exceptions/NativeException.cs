using System;

namespace PrineRo.OSX.Adapter.Infrastructure.Exceptions
{
    internal sealed class NativeException : Exception
    {
        public ltagent.lt_error Error { get; }

        /// <summary>
        /// Combines the native error code with the base message, with a placeholder when that
        /// message is null.
        /// </summary>
        public override string Message => $"error {Error}. message: {base.Message ?? "(-- no message --)"}";

        public NativeException(ltagent.lt_error error, string message) : base(message)
        {
            Error = error;
        }
    }
}

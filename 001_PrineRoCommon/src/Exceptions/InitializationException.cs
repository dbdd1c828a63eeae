using System;

namespace PrineRo.Common.Exceptions
{
    /// <summary>
    /// Thrown when a component is used before it was initialized; Source names that component.
    /// </summary>
    public class InitializationException : Exception
    {
        public InitializationException(string source, string message) : base(message)
        {
            Source = source;
        }
    }
}

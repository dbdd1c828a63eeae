using System;

namespace PrineRo.Common.Extensions
{
    /// <summary>
    /// Carries no message, inner exception or data; only its type is meaningful.
    /// </summary>
    public class SourceElementsUnavailableException : Exception
    {
        public SourceElementsUnavailableException()
        {
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace PrineRo.Models.Exceptions
{
    /// <summary>
    /// Serializable, with the protected constructor, so the error and its inner exception survive
    /// binary serialization.
    /// </summary>
    [Serializable]
    public class CaseVirtualMachineException : Exception
    {
        public CaseVirtualMachineException(string message)
            : base(message)
        {
        }

        public CaseVirtualMachineException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected CaseVirtualMachineException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}

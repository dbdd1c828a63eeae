using System;

namespace Calvanix.Common.Global.Exceptions
{
    /// <summary>
    /// Represents a base <see cref="Exception"/> for Calvanix tests
    /// </summary>
    public abstract class PrineRoException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrineRoException" /> class
        /// </summary>
        protected PrineRoException()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrineRoException"/> class
        /// with a specified error message
        /// </summary>
        protected PrineRoException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrineRoException"/> class
        /// with a specified inner <see cref="Exception"/>
        /// </summary>
        protected PrineRoException(Exception innerException)
            : base(null, innerException)
        {
        }
    }
}

using System;
using System.Runtime.Serialization;

namespace PrineRo.DB.Manager.Exceptions
{
    public class DbException : Exception
    {
        public DbException()
        {
        }

        public DbException(string message) : base(message)
        {
        }

        public DbException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Deserialization constructor, so the exception can cross serialization boundaries with
        /// its state.
        /// </summary>
        protected DbException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}

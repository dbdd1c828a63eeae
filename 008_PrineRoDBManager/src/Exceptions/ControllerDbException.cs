using System;
using PrineRo.AutomationStudio.Common.Constants;

namespace PrineRo.DB.Manager.Exceptions
{
    public class ControllerDbException : Exception
    {
        public ControllerErrorCode ErrorCode { get; }

        public ControllerDbException(ControllerErrorCode errorCode)
        {
            ErrorCode = errorCode;
        }

        public ControllerDbException(ControllerErrorCode errorCode, string errorMessage) : base(errorMessage)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Appends the error code to every message, for example "Timeout. Error Code: 'X'".
        /// </summary>
        public override string Message => $"{base.Message}. Error Code: '{ErrorCode}'";
    }
}

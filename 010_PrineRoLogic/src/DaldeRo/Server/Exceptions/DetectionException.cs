using System;

namespace PrineRo.Logic.DaldeRo.Server.Exceptions
{
    public sealed class DetectionException : Exception
    {
        public enum ErrorCode
        {
            /// <summary>
            /// Too many detections are running at once.
            /// </summary>
            Locked
        }

        public DetectionException(ErrorCode code) : base($"features detection failed: {code}")
        {
            Code = code;
        }

        public ErrorCode Code { get; }
    }
}

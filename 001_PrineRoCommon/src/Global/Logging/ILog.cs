using System;

namespace PrineRo.Common.Global.Logging
{
    /// <summary>
    /// Every level has one overload without an exception and one with it, so an implementation must
    /// provide all ten.
    /// </summary>
    public interface ILog
    {
        void Debug(string message);

        void Debug(Exception exception, string message);

        void Info(string message);

        void Info(Exception exception, string message);

        void Warn(string message);

        void Warn(Exception exception, string message);

        void Error(string message);

        void Error(Exception exception, string message);

        void Fatal(string message);

        void Fatal(Exception exception, string message);
    }
}

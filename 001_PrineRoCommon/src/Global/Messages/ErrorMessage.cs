using System;
using System.Diagnostics;

namespace PrineRo.Common.Global.Messages
{
	public abstract class ErrorMessage
    {
        public StackTrace StackTrace { get; }

        public DateTime Timestamp { get; }

		public ErrorMessage()
		{
			// The time is in UTC.
			Timestamp = DateTime.UtcNow;
            // Skipping one frame leaves this constructor out of the trace.
            StackTrace = new StackTrace(1);
        }
	}
}

using System;

namespace Calvanix.Common.Global.Times
{
    public static class TimeUtil
    {
        public static DateTime NowUtc()
        {
            return DateTime.UtcNow;
        }
    }
}

using System;
using System.Collections.Generic;

namespace PrineRo.Logic.DaldeRo.Shared
{
    /// <summary>
    /// Counts events within a sliding time window.
    /// </summary>
    public sealed class EventChecker
    {
        private readonly int _limit;
        private readonly TimeSpan _period;
        private readonly Queue<DateTime> _events = new Queue<DateTime>();

        public EventChecker(int limit, TimeSpan period)
        {
            _limit = limit;
            _period = period;
        }

        /// <summary>
        /// Records one event now; true when more than the limit happened within the period.
        /// </summary>
        public bool LimitExceeded()
        {
            var now = DateTime.UtcNow;
            _events.Enqueue(now);
            while (now - _events.Peek() > _period)
            {
                _events.Dequeue();
            }

            return _events.Count > _limit;
        }
    }
}

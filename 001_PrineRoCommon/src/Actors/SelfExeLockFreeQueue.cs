using System;
using System.Threading;

namespace PrineRo.Common.Actors {
    /// <summary>
    /// Runs queued actions one at a time on the pool, starting a worker only when none is running.
    /// </summary>
    public sealed class SelfExeLockFreeQueue {
        private readonly MPSCQueue<Action> _queue;
        private const int EXECUTING = 1;
        private const int IDLE = 0;
        private int _status;
        private ITaskDispatcher _dispatcher;

        public SelfExeLockFreeQueue() {
            _dispatcher = new ThreadPoolDispatcher();
            _queue = new MPSCQueue<Action>();
            _status = IDLE;
        }

        public void Add(Action action) {
            _queue.Enqueue(action);

            // Only the caller that switches IDLE to EXECUTING dispatches, so at most one worker
            // runs at once.
            if (Interlocked.CompareExchange(
                    ref _status,
                    EXECUTING,
                    IDLE) ==
                IDLE) {
                _dispatcher
                    .Dispatch(Exe);
            }
        }

        private void Exe() {
            while (_queue.HasItems()) {
                var action = _queue.Dequeue();
                if (action == null) {
                    throw new InvalidOperationException("queue at this moment should have at least 1 element");
                }

                action();
            }

            // After going idle it checks the queue again, because an item added just before the
            // switch would otherwise have no worker.
            Interlocked.Exchange(ref _status, IDLE);

            if (_queue.HasItems()) {
                if (Interlocked.CompareExchange(
                        ref _status,
                        EXECUTING,
                        IDLE) ==
                    IDLE) {
                    _dispatcher.Dispatch(Exe);
                }
            }
        }
    }
}

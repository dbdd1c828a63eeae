using System;
using System.Threading;

namespace PrineRo.Common.Actors {
    internal sealed class ThreadPoolDispatcher :
        ITaskDispatcher {
        private readonly Func<WaitCallback, object, bool> _enqueuer;

        public ThreadPoolDispatcher() {
            // The unsafe variant skips copying the execution context, which partially trusted code
            // may not do.
            _enqueuer = AppDomain.CurrentDomain.IsFullyTrusted ?
                ((Func<WaitCallback,
                        object,
                        bool>)ThreadPool.UnsafeQueueUserWorkItem) :
                ThreadPool.QueueUserWorkItem;
        }

        public void Dispatch(Action action) {
            _enqueuer(Execute, action);
        }

        private static void Execute(object action) {
            ((Action)action)();
        }

        public void Dispose() {
        }
    }
}

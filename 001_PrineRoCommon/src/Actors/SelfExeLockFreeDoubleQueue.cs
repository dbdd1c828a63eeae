using System;
using System.Threading;
using System.Runtime.CompilerServices;

namespace PrineRo.Common.Actors
{
    /// <summary>
    /// Mailbox with normal and priority queues, handled one at a time; priority values are always
    /// taken first.
    /// </summary>
    public sealed class SelfExeLockFreeDoubleQueue<TValue>
        where TValue : class
    {
        private readonly MPSCQueue<TValue> _normalQueue;
        private readonly MPSCQueue<TValue> _priorityQueue;
        private readonly Action<TValue> _valueHandler;
        private readonly Action<TValue> _priorityValueHandler;
        private const int STOPPED = 2;
        private const int EXECUTING = 1;
        private const int IDLE = 0;
        private volatile int _status;
        private ITaskDispatcher _dispatcher;

        public SelfExeLockFreeDoubleQueue(
            ITaskDispatcher dispatcher,
            Action<TValue> valueHandler,
            Action<TValue> priorityValueHandler)
        {
            _dispatcher = dispatcher;
            _normalQueue = new MPSCQueue<TValue>();
            _priorityQueue = new MPSCQueue<TValue>();
            _status = IDLE;
            _valueHandler = valueHandler;
            _priorityValueHandler = priorityValueHandler;
        }

        public void Add(TValue value)
        {
            Enqueue(value, _normalQueue);
        }

        public void AddPriority(TValue value)
        {
            Enqueue(value, _priorityQueue);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private void Enqueue(TValue value, MPSCQueue<TValue> queue)
        {
            // Values added after Stop are dropped.
            if (_status == STOPPED)
            {
                return;
            }

            queue.Enqueue(value);

            if (Interlocked.CompareExchange(
                    ref _status,
                    EXECUTING,
                    IDLE) ==
                IDLE)
            {
                _dispatcher
                    .Dispatch(Exe);
            }
        }

        public void Stop()
        {
            // Setting STOPPED first keeps workers from handling more; draining then releases
            // queued values.
            _status = STOPPED;
            while (_normalQueue.Dequeue() != null) ;
            while (_priorityQueue.Dequeue() != null) ;
        }

        private void Exe()
        {
            while (true)
            {
                if ((_normalQueue.HasItems() ||
                     _priorityQueue.HasItems()
                    ) &&
                    _status != STOPPED)
                {
                    var priorityValue = _priorityQueue.Dequeue();
                    if (priorityValue != null)
                    {
                        _priorityValueHandler(priorityValue);
                        continue;
                    }
                    var value = _normalQueue.Dequeue();
                    if (value != null)
                    {
                        _valueHandler(value);
                    }
                    continue;
                }

                // Succeeds only from EXECUTING; a STOPPED status is left as it is and the worker
                // exits.
                if (Interlocked.CompareExchange(
                        ref _status,
                        IDLE,
                        EXECUTING) ==
                    STOPPED)
                {
                    return;
                }
                // Rechecks for items that came in during the switch to IDLE; if another thread
                // already claimed the work, this worker exits.
                if (_normalQueue.HasItems() || _priorityQueue.HasItems())
                {
                    if (Interlocked.CompareExchange(
                            ref _status,
                            EXECUTING,
                            IDLE) !=
                        IDLE)
                    {
                        return;
                    }

                    continue;
                }
                break;
            }
        }
    }
}

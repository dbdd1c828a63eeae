using System;
using System.Threading;
using System.Runtime.CompilerServices;

namespace PrineRo.Common.Actors
{
    /// <summary>
    /// Same mailbox but with up to MAX_EXECUTORS workers running at once, with _status counting
    /// active workers.
    /// </summary>
    public sealed class SelfMultExeLockFreeDoubleQueue<TValue>
        where TValue : class
    {
        private readonly MPSCQueue<TValue> _normalQueue;
        private readonly MPSCQueue<TValue> _priorityQueue;
        private readonly Action<TValue> _valueHandler;
        private readonly Action<TValue> _priorityValueHandler;
        /// <summary>
        /// STOPPED sits far above MAX_EXECUTORS, so counts and the stopped state never overlap.
        /// </summary>
        private const int STOPPED = 1000;
        private const int MAX_EXECUTORS = 5;
        private const int IDLE = 0;
        private volatile int _status;
        private ITaskDispatcher _dispatcher;
        private readonly object _dequeueLock = new object();

        public SelfMultExeLockFreeDoubleQueue(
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
            if (_status >= STOPPED)
            {
                return;
            }
            queue.Enqueue(value);

            // Each add claims a worker slot; past the limit the slot is given back unless the
            // queue is stopped.
            var increment = Interlocked.Increment(ref _status);
            if (increment <= MAX_EXECUTORS)
            {
                _dispatcher
                    .Dispatch(Exe);
            }
            else if (increment < STOPPED)
            {
                Interlocked.Decrement(ref _status);
            }
        }

        public void Stop()
        {
            _status = STOPPED;
            lock (_dequeueLock)
            {
                while (_normalQueue.Dequeue() != null) ;
                while (_priorityQueue.Dequeue() != null) ;
            }
        }

        private void Exe()
        {
            while (true)
            {
                // Several workers run here at once; their Dequeue calls are serialised because the
                // queues are meant for one consumer at a time.
                if ((_normalQueue.HasItems() ||
                     _priorityQueue.HasItems()
                    ) &&
                    _status < STOPPED)
                {
                    TValue priorityValue;
                    lock (_dequeueLock) { priorityValue = _priorityQueue.Dequeue(); }
                    if (priorityValue != null)
                    {
                        _priorityValueHandler(priorityValue);
                        continue;
                    }
                    TValue value;
                    lock (_dequeueLock) { value = _normalQueue.Dequeue(); }
                    if (value != null)
                    {
                        _valueHandler(value);
                    }
                    continue;
                }

                if (_status >= STOPPED)
                {
                    return;
                }
                if (_normalQueue.HasItems())
                {
                    if (_status < STOPPED)
                    {
                        continue;
                    }

                    return;
                }
                break;
            }
            // Releases this worker's slot once both queues look empty.
            Interlocked.Decrement(ref _status);
            if (_normalQueue.HasItems() || _priorityQueue.HasItems())
            {
                var reclaim = Interlocked.Increment(ref _status);
                if (reclaim <= MAX_EXECUTORS)
                {
                    _dispatcher.Dispatch(Exe);
                }
                else if (reclaim < STOPPED)
                {
                    Interlocked.Decrement(ref _status);
                }
            }
        }
    }
}

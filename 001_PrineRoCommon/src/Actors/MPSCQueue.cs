using System.Threading;

namespace PrineRo.Common.Actors {
    /// <summary>
    /// Linked queue for many producers and a single consumer; only one thread may call Dequeue at a
    /// time.
    /// </summary>
    internal sealed class MPSCQueue<T>
        where T : class {
        private volatile MPSCQueueNode head;
        private MPSCQueueNode tail;

        public MPSCQueue() {
            var node = new MPSCQueueNode();
            head = node;
            tail = node;
        }

        public void Enqueue(T item) {
            var newNode = new MPSCQueueNode { state = item };
            newNode.next = null; //we don't care about a race condition here.

            // The atomic swap orders producers; the previous last node is linked only afterwards,
            // so briefly the consumer may see no next item.
            var insertionPoint = Interlocked.Exchange(ref head, newNode);
            insertionPoint.next = newNode; //race condition. we need to wait for the queue to synchronize.
        }

        public T Dequeue() {
            MPSCQueueNode result = tail;

            var next = result.next;
            if (next != null) {
                //swaping instead of linking the list.
                tail = next;

                // The dequeued node becomes the new sentinel and keeps its value, so the value is
                // copied into the old sentinel being returned.
                result.state = next.state;

                return result.state;
            }

            // Returns null when empty, so callers cannot tell an empty queue from a stored null.
            return default(T);
        }


        public bool HasItems() {
            return tail.next != null;
        }

        private sealed class MPSCQueueNode {
            public volatile MPSCQueueNode next;
            public T state;
        }
    }
}

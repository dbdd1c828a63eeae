using System;
using System.Collections.Concurrent;
using System.Threading;

namespace PrineRo.Common.Actors {
    /// <summary>
    /// Runs all actions in order on one background thread with the chosen apartment state.
    /// </summary>
    internal sealed class SingleThreadedDispatcher :
        ITaskDispatcher {
        private readonly Thread _thread;
        private readonly BlockingCollection<Action> _tasks;

        public SingleThreadedDispatcher(ApartmentState apartmentState) {
            _tasks = new BlockingCollection<Action>();
            _thread = new Thread(Exe);
            _thread.IsBackground = true;
            _thread.TrySetApartmentState(apartmentState);
            _thread.Start();
        }

        public void Dispatch(Action action) {
            _tasks.Add(action);
        }

        public void Dispose() {
            // After this, queued actions still run, and then the loop ends and the collection is
            // disposed.
            _tasks.CompleteAdding();
        }

        private void Exe() {
            foreach (var action in _tasks.GetConsumingEnumerable()) {
                action();
            }

            _tasks.Dispose();
        }
    }
}

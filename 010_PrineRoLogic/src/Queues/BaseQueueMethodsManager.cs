using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace PrineRo.Logic.Queues
{
    /// <summary>
    /// Runs queued methods on a fixed number of executors until disposed.
    /// </summary>
    public abstract class BaseQueueMethodsManager : IDisposable
    {
        private readonly int executorsCount;
        private readonly BlockingCollection<Action> methods = new BlockingCollection<Action>();
        private Task[] executors = new Task[0];

        protected BaseQueueMethodsManager(int executorsCount)
        {
            this.executorsCount = executorsCount;
        }

        public int MaxQueueLength { get; set; }

        public void StartExecute()
        {
            executors = Enumerable.Range(0, executorsCount)
                .Select(_ => Task.Run(() =>
                {
                    foreach (var method in methods.GetConsumingEnumerable())
                        method();
                }))
                .ToArray();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            methods.CompleteAdding();
            Task.WaitAll(executors);
        }
    }
}

using System.Threading.Tasks;

namespace PrineRo.Common.Actors {
    /// <summary>
    /// Runs each action as its own pool task with no ordering between actions.
    /// </summary>
    internal sealed class TaskDispatcher :
        ITaskDispatcher {
        public void Dispatch(System.Action action) {
            Task.Run(action);
        }

        public void Dispose() {
        }
    }
}

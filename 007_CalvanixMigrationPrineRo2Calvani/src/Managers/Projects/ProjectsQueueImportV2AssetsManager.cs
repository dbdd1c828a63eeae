using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrineRo.Logic.Queues;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects
{
    /// <summary>
    /// Two tasks keep pulling asset batches for the main and media databases from
    /// projectImportQueue and append them to AllAssets until Dispose runs.
    /// </summary>
    class ProjectsQueueImportV2AssetsManager:BaseQueueMethodsManager
    {
        private bool isWaitEmpty;
        private readonly ProjectImportQueue projectImportQueue;
        private List<object> AllAssets { get; }
        public Task[] Tasks { get; }
        private readonly object lockList = new object();
        public ProjectsQueueImportV2AssetsManager(List<object> assetList, ProjectImportQueue projectImportQueue) : base(1)
        {
            // A null list becomes an empty one so AddRange always has a target. A list passed in
            // is appended to in place.
            this.AllAssets = assetList ?? new List<object>();
            this.isWaitEmpty = true;
            this.projectImportQueue = projectImportQueue;

            // The tasks are created unstarted, so Dispose can wait on them with Task.WaitAll.
            this.Tasks = new[]
            {
                new Task(this.StartImportMain),
                new Task(this.StartImportMedia)
            };

            this.MaxQueueLength = 1000000;
            StartExecute();
            this.StartImport();
        }


        private void StartImport()
        {
            this.Tasks[0].Start();
            this.Tasks[1].Start();
        }

        /// <summary>
        /// Both import tasks append to the same list, so the lock keeps their AddRange calls apart.
        /// </summary>
        private void AddToList(List<object> assets)
        {
            lock (lockList)
            {
                AllAssets.AddRange(assets);
            }
        }


        private void StartImportMain()
        {
            // isWaitEmpty is cleared only in Dispose. That is what ends both loops.
            while (isWaitEmpty)
            {
                var assets = this.projectImportQueue.GetAssetsMainDB();
                // A null or empty batch means nothing is pending, so the loop backs off 2 ms.
                if (assets?.Any() != true)
                {
                    Task.Delay(2).Wait();
                    continue;
                }
                AddToList(assets);
            }
        }

        private void StartImportMedia()
        {
            while (isWaitEmpty)
            {
                var assets = this.projectImportQueue.GetAssetsMediaDB();
                if (assets?.Any() != true)
                {
                    Task.Delay(2).Wait();
                    continue;
                }
                AddToList(assets);
            }
        }

        private void Wait()
        {
            while (!this.projectImportQueue.IsEmpty)
            {
                Task.Delay(1000).Wait();
            }
            Task.Delay(1000).Wait();
        }

        public bool IsDisposing { get; private set; }

        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposing)
            {
                return;
            }
            if (this.isWaitEmpty)
            {
                this.Wait();
                // Clearing the flag under the list lock means no AddRange is part-way through at
                // that moment.
                lock (lockList)
                {
                    this.isWaitEmpty = false;
                }
            }

            this.IsDisposing = true;
            // Each loop ends on its next flag check, so a batch already fetched is still added
            // before WaitAll returns.
            Task.WaitAll(Tasks);
            base.Dispose(disposing);
        }
    }
}

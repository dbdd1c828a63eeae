using PrineRo.Logic.Queues;
using PrineRo.Base.DB;
using PrineRo.DB.Manager;
using System.Threading.Tasks;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects
{
    /// <summary>
    /// Runs two background loops that keep moving queued items from projectImportQueue into the
    /// main and media databases until the manager is disposed.
    /// </summary>
    class ProjectsQueueInsertManager:BaseQueueMethodsManager
    {
        private bool isWaitEmpty;
        private IMainDBSession mainDBsession;
        private IMediaDBSession mediaDBsession;
        private IRevisionHistoryDBSession revisionDBSession;
        private readonly ProjectImportQueue projectImportQueue;
        public ProjectsQueueInsertManager(bool isWaitEmpty,ProjectImportQueue projectImportQueue):base(1)
        {
            this.MaxQueueLength = 1000000;
            this.isWaitEmpty = isWaitEmpty;
            this.projectImportQueue = projectImportQueue;
            this.StartExecute();
            mainDBsession = DBContainer.Get<IMainDBSession>();
            mediaDBsession = DBContainer.Get<IMediaDBSession>();
            revisionDBSession = DBContainer.Get<IRevisionHistoryDBSession>();
            this.StartInsert();
        }


        private void StartInsert()
        {
            Task.Run(() =>
            {
                while(!IsDisposing)
                {
                    var workContext = PrineRo.DB.Manager.Managers.DBMigrationWorkContext.Create(mainDBsession,revisionDBSession);
                    // Each pass builds a new work context. A false result means nothing was
                    // inserted, so the loop backs off 2 ms instead of spinning.
                    if (!projectImportQueue.InsertIntoMainDB(workContext))
                    {
                        Task.Delay(2).Wait();
                    }
                }
            });
            Task.Run(() =>
            {
                while (!IsDisposing)
                {
                    var workContext = PrineRo.DB.Manager.Managers.DBMigrationWorkContext.Create(mediaDBsession, revisionDBSession);
                    if (!projectImportQueue.InsertIntoMediaDB(workContext))
                    {
                        Task.Delay(2).Wait();
                    }
                }
            });
        }


        private void Wait()
        {
            while (!this.projectImportQueue.IsEmpty)
            {
                Task.Delay(1000).Wait();
            }
            // After the queue reports empty, there is a further 10 s pause. The sessions are
            // disposed only after this returns.
            Task.Delay(10000).Wait();
        }

        public bool IsDisposing { get; private set; }

        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns at once.
            if (this.IsDisposing)
            {
                return;
            }
            if (this.isWaitEmpty)
            {
                this.Wait();
            }

            // The flag is set only after the wait, so both insert loops keep draining during it.
            // Setting it ends both loops.
            this.IsDisposing = true;
            this.mainDBsession?.Dispose();
            this.mediaDBsession?.Dispose();
            this.revisionDBSession?.Dispose();

            base.Dispose(disposing);
        }
    }
}

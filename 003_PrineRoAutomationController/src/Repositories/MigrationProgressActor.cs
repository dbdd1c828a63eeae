using System;
using Akka.Actor;

namespace PrineRo.AutomationController.Repositories
{
    /// <summary>
    /// Starts the data migration, prints each state it reports and ends the actor system when the
    /// migration finishes.
    /// </summary>
    internal sealed class MigrationProgressActor : UntypedActor
    {
        private readonly IActorRef migrationActor;

        public MigrationProgressActor(IActorRef migrationActor)
        {
            this.migrationActor = migrationActor;
        }

        protected override void PreStart()
        {
            // Akka.NET calls PreStart again after a restart, so a restarted actor starts the
            // migration again.
            MigrationActor.Run(migrationActor);
        }

        protected override void OnReceive(object message)
        {
            switch (message)
            {
                case MigrationActor.ProgressMigrationMessage progress:
                    Console.WriteLine(progress.State);
                    return;
                case MigrationActor.FinishMigrationMessage _:
                    Console.WriteLine("Migration finished");
                    // Terminate completes WhenTerminated, which releases the wait in Run.
                    Context.System.Terminate();
                    return;
            }

            // Akka publishes unhandled messages on the event stream.
            Unhandled(message);
        }

        /// <summary>
        /// Returns once the migration has finished.
        /// </summary>
        public static void Run()
        {
            using (var system = ActorSystem.Create("controller"))
            {
                // This is created first because the progress actor's constructor needs its
                // reference.
                var migrationActor = system.ActorOf(Props.Create<MigrationActor>(), "migration");
                system.ActorOf(Props.Create(() => new MigrationProgressActor(migrationActor)), "migration-progress");
                // This blocks the calling thread until Terminate. The system is disposed only
                // after that.
                system.WhenTerminated.Wait();
            }
        }
    }
}

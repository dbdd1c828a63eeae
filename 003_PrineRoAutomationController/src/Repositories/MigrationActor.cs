using System;
using Akka.Actor;
using PrineRo.Common.Global.Logging;
using Calvanix.Migration;
using PrineRo.Models.Constants;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.Base.DB;

namespace PrineRo.AutomationController.Repositories
{
 /// <summary>
 /// Actor that runs the data migration once and then stops itself, so every run needs a fresh
 /// actor.
 /// </summary>
 internal sealed class MigrationActor : UntypedActor
 {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();
        
        internal sealed class ProgressMigrationMessage
        {
            public ProgressMigrationMessage(ControllerState state)
            {
                State = state;
            }

            private ControllerState _state;
            public ControllerState State
            {
                get { return _state; }
                set { _state = value; }
            }
        }

        internal sealed class FinishMigrationMessage
        {
            
        }
        
        /// <summary>
        /// Private so a migration can only be started through Run, not by sending this message
        /// directly.
        /// </summary>
        private sealed class StartMigrationMessage
        {
            
        }

        protected override void PreStart()
        {
         
            base.PreStart();

            Become(ActorHelper.ExecuteBecomeSafe(OnReceive));
        }
        
        protected override void OnReceive(object message)
        {
            switch (message)
            {
                case StartMigrationMessage _:
                    // Runs synchronously inside the handler, so no other message is processed
                    // until the import returns; each progress state goes to the sender as it
                    // happens.
                    StartMigration((c) =>
                    {
                        Sender.Tell(new ProgressMigrationMessage(c));
                    });
                    
                    // Finish is sent even when the import threw, because StartMigration catches
                    // and logs every exception, so completion does not mean success.
                    Sender.Tell(new FinishMigrationMessage());
                    Context.Stop(Self);
                    return;  
            }
            
            Unhandled(message);
        }

        private void StartMigration(Action<ControllerState> stateAction)
        {
            try{

                PrineRo2CalvanixDataMigrate.ImportAll(stateAction);
                
                Console.WriteLine("Migration complete successfuly");
            }
            catch (Exception e)
            {
              
                string message = $"Could not complete Migration from PrineRo to Calvanix: ";
                Console.WriteLine(message);
                Console.WriteLine(e);
                logger.Error(e, message);
            }
        }
        
        /// <summary>
        /// Fire-and-forget: returns before the migration starts; progress and finish messages go to
        /// the sender of the start message.
        /// </summary>
        public static void Run(IActorRef migrationActor)
        {
            migrationActor.Tell(new StartMigrationMessage());
        }
        
 }
}

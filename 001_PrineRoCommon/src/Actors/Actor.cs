using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrineRo.Common.Global.Logging;

namespace PrineRo.Common.Actors {
    /// <summary>
    /// Messages are queued per actor and handled one after another by its dispatcher; priority
    /// system messages go before normal ones.
    /// </summary>
    public abstract class Actor :
        ILeapActorRef,
        IEquatable<ILeapActorRef> {
        private static readonly ILog _appLogger =
            AppLogger.GetForCurrentClass();
        private SelfExeLockFreeDoubleQueue<Envelope> _mailbox;

        private ITaskDispatcher _dispatcher;
        private bool _canChangeBehaviour;

        private
            TaskCompletionSource<object> _stoppedSource;

        private Action<object> _messageHandler;

        private ActorContext _context;
        private ILeapActorRef _sender;

        public Guid Id { get; private set; }

        public Task Stopped => _stoppedSource.Task;

        /// <summary>
        ///     Same as 'this'
        ///     The actor can receive its own address in the message body of a message
        /// </summary>
        protected ILeapActorRef Self {
            get {
                EnsureThreadSafety();
                return this;
            }
        }

        protected ActorContext Context {
            get {
                EnsureThreadSafety();
                return _context;
            }
        }

        protected ILeapActorRef Sender {
            get {
                EnsureThreadSafety();
                return _sender;
            }
        }

        protected Actor() {
            // The guard flag is only set by LeapActorSystem on the creating thread, so direct
            // construction fails.
            if (!ActorCreationGuard.ActorSystemActive) {
                throw new InvalidOperationException("use LeapActorSystem to create actors");
            }

            // Stays true until Init completes, so ChangeBehaviour throws if called before Init.
            _canChangeBehaviour = true;
            Id = Guid.NewGuid();
            _stoppedSource = new TaskCompletionSource<object>();
        }

        internal void Init(ActorInitOptions initOptions) {
            _context = new ActorContext(GetType(), this, initOptions.Parent);

            // Single-threaded actors get a dedicated MTA thread; others share the thread pool.
            _dispatcher = initOptions.SingleThreaded ?
                (ITaskDispatcher)new SingleThreadedDispatcher(ApartmentState.MTA) :
                new ThreadPoolDispatcher();

            _mailbox = new SelfExeLockFreeDoubleQueue<Envelope>(
                _dispatcher,
                EnvelopHandlerWrap,
                SystemEnvelopHandlerWrap);

            _messageHandler = Handle;
            // Lowered only after the default handler is set, which lets ChangeBehaviour run from
            // then on.
            _canChangeBehaviour = false;
        }

        #region Message handling

        private void Kill() {
            // Stopping the mailbox first drops queued messages and rejects new ones before
            // children are aborted.
            _mailbox.Stop();

            if (Context.Parent is Actor parentActor) {
                parentActor._mailbox.AddPriority(new Envelope(Self, new ChildStoppedMessage()));
            }
            else {
                Context.Parent.Tell(new ChildStoppedMessage(), Self);
            }

            foreach (var child in Context.Children) {
                child.Value.Abort();
            }

            try {
                PostStop();
            }
            catch (Exception ex) {
                _appLogger.Error(ex, "error on poststop");
            }

            _dispatcher.Dispose();

            // Only top-level actors, whose parent is Nobody, are tracked by the actor system and
            // must be removed from it.
            var shouldCallApplyShutdown = ActorRefs.Nobody.Equals(Context.Parent);

            if (Context.Children.Any()) {
                // Stopped completes only after every child has stopped, so waiting on a parent
                // covers its whole subtree.
                var childrenCompletetion = Task.WhenAll(
                    Context.Children.Select(child => child.Value.Stopped))
                    .ContinueWith(task => { _stoppedSource.SetResult(true); });

                if (shouldCallApplyShutdown) {
                    childrenCompletetion.ContinueWith(task => {
                        LeapActorSystem.OnActorStop(this);
                    });
                }
            }
            else {
                _stoppedSource.SetResult(true);
                if (shouldCallApplyShutdown) {
                    LeapActorSystem.OnActorStop(this);
                }
            }
        }

        private void EnvelopHandler(Envelope envelope) {
            // A poison pill arrives through the normal queue, so messages sent before it are
            // handled first.
            if (envelope.Message is PoisonPillMessage) {
                Kill();
            }
            else {
                try {
                    _messageHandler
                        .Invoke(envelope.Message);
                }
                catch (Exception ex) {
                    // Handler exceptions are logged and swallowed so one bad message does not stop
                    // the mailbox.
                    _appLogger.Error(ex, "error when handling");
                }
            }
        }

        private void EnvelopHandlerWrap(Envelope envelope) {
            ExeInActorContext(EnvelopHandler, envelope);
        }

        private void SystemEnvelopHandlerWrap(Envelope envelope) {
            ExeInActorContext(SystemEnvelopHandler,
                envelope);
        }


        private void SystemEnvelopHandler(Envelope envelope) {
            switch (envelope.Message) {
                case ChildStoppedMessage msg:
                    OnChildStopped();
                    break;
                case KillMessage msg:
                    Kill();
                    break;
                default:
                    _appLogger.Error("invalid system message: " + envelope.Message);
                    // Unknown system messages are logged and then thrown out of the mailbox loop.
                    throw new NotImplementedException("invalid system message: " + envelope.Message);
            }
        }

        private void OnChildStopped() {
            // Uses the sender of the current envelope, which is the child that reported stopping.
            Context.Children.Remove(_sender.Id);
        }

        #endregion

        #region threading support

        /// <summary>
        /// Per-thread record of the actor now handling a message, used for implicit senders and
        /// thread checks.
        /// </summary>
        private static class CurrentActorKeeper {
            [ThreadStatic]
            private static ILeapActorRef _current;

            public static ILeapActorRef Current {
                get => _current ?? ActorRefs.Nobody;
                set => _current = value;
            }
        }

        /// <summary>
        ///     executes the given action in the actor context by setting CurrentActorContext
        /// </summary>
        private void ExeInActorContext(Action<Envelope> action, Envelope envelope) {
            // Set before the handler runs so Self, Context and Sender are readable inside it and
            // nowhere else.
            CurrentActorKeeper.Current = this;

            _sender = envelope.Sender;
            action(envelope);
            // Cleared after handling so that no later message or thread sees a stale sender or
            // actor.
            _sender = null;
            CurrentActorKeeper.Current = null;
        }

        #endregion

        #region actor intefaces

        protected void ChangeBehaviour(Action<object> @new) {
            EnsureThreadSafety();

            // Guards against changing the handler while another change is in progress.
            if (_canChangeBehaviour) {
                throw new InvalidOperationException("already changing behaviour");
            }

            _canChangeBehaviour = true;
            _messageHandler = @new;
            _canChangeBehaviour = false;
        }

        protected virtual void Handle(object message) {
        }

        public void Tell(object message) {
            // The implicit sender is the actor handling a message on this thread, or Nobody from
            // outside any actor.
            var envelope = new Envelope(CurrentActorKeeper.Current ?? ActorRefs.Nobody, message);
            _mailbox.Add(envelope);
        }

        public void Tell(object message,
            ILeapActorRef sender) {
            if (sender == null) {
                throw new ArgumentNullException(nameof(sender));
            }

            var envelope = new Envelope(sender, message);
            _mailbox.Add(envelope);
        }

        public void Abort() {
            var envelope = new Envelope(CurrentActorKeeper.Current ?? ActorRefs.Nobody, new KillMessage());
            // Kill goes through the priority queue, so it overtakes normal messages still waiting.
            _mailbox.AddPriority(envelope);
        }

        public void Stop() {
            Tell(new PoisonPillMessage());
        }

        protected virtual void PostStop() {
        }

        public bool Equals(ILeapActorRef other) {
            if (other == null) {
                return false;
            }

            if (other == this) // <- this prevents the infinite loop of back and forth 'Equals' call 
            {
                return true;
            }

            return Id.Equals(other.Id);
        }

        public override bool Equals(object obj) {
            return obj is Actor && Equals((Actor)obj);
        }

        public override int GetHashCode() {
            return Id.GetHashCode();
        }

        #endregion

        #region sender helpers

        protected bool IsSender(ILeapActorRef actor) {
            return Sender.Equals(actor);
        }

        #endregion

        private sealed class Envelope {
            public ILeapActorRef Sender { get; }
            public object Message { get; }

            public Envelope(ILeapActorRef sender, object message) {
                Sender = sender;
                Message = message;
            }
        }

        private sealed class KillMessage {
        }

        private sealed class PoisonPillMessage {
        }

        private sealed class ChildStoppedMessage {
        }

        // Assertion helpers

        private void EnsureThreadSafety() {
            // Passes only while this thread is inside some actor's message handling.
            if (CurrentActorKeeper.Current == ActorRefs.Nobody || CurrentActorKeeper.Current == null) {
                throw new InvalidOperationException("thread safety violated. don't use an actor's fields in other threads");
            }
        }
    }
}

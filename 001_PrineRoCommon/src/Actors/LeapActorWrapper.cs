namespace PrineRo.Common.Actors {
    /// <summary>
    /// Wraps an actor reference so callers can only send it messages.
    /// </summary>
    public class LeapActorWrapper :
        IActorWrapper {
        private readonly ILeapActorRef _actorRef;

        public LeapActorWrapper(ILeapActorRef actorRef) {
            _actorRef = actorRef;
        }

        public void Tell(object message) {
            _actorRef
                .Tell(message);
        }
    }
}

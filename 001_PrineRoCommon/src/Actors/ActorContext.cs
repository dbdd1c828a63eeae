using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrineRo.Common.Actors {
    /// <summary>
    /// Holds the parent and the children keyed by id, and is used only from inside the owning
    /// actor.
    /// </summary>
    public sealed class ActorContext {
        private readonly ILeapActorRef _self;

        public ILeapActorRef Parent { get; }
        public IDictionary<Guid, ILeapActorRef> Children { get; }

        internal ActorContext(Type actorType,
            ILeapActorRef self,
            ILeapActorRef parent) {
            _self = self;
            Parent = parent;
            Children = new Dictionary<Guid, ILeapActorRef>();
        }

        public void ScheduleTellOnce(ILeapActorRef sender,
            ILeapActorRef recipient,
            object message,
            TimeSpan delay) {
            // Fire and forget: the message is sent on a pool thread after the delay and cannot be
            // cancelled.
            Task
                .Delay(delay)
                .ContinueWith(x => {
                    recipient.Tell(message, sender);
                });
        }

        public ILeapActorRef CreateActor<TActor>(bool singleThreaded = false)
            where TActor : Actor, new() {
            return CreateActor(typeof(TActor), singleThreaded);
        }

        public ILeapActorRef CreateActor(Type actorType, bool singleThreaded = false) {
            var result = LeapActorSystem.CreateActor(actorType, _self, singleThreaded);
            // Duplicate ids make Dictionary.Add throw; ids come from Guid.NewGuid.
            Children.Add(result.Id, result);
            return result;
        }

        public void Stop(ILeapActorRef actor) {
            // Removing before aborting keeps the child out of Children, so a later Kill will not
            // abort it again.
            Children.Remove(actor.Id);
            actor.Abort();
        }
    }
}

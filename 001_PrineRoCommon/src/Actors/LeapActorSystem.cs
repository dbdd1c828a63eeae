using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrineRo.Common.Actors
{
    /// <summary>
    /// Static entry point that creates actors and shuts them down; top-level actors are tracked for
    /// shutdown.
    /// </summary>
    public static class LeapActorSystem
    {
        public static ILeapActorRef CreateActor<TActor>(bool singleThreaded = false)
             where TActor : Actor, new()
        {
            return CreateActor(typeof(TActor), singleThreaded);
        }
        
        internal static ILeapActorRef CreateActor<TActor>(ILeapActorRef parent, bool singleThreaded = false)
            where TActor : Actor, new()
        {
            return CreateActor(typeof(TActor), parent, singleThreaded);
        }

        public static ILeapActorRef CreateActor(Type actorType, bool singleThreaded = false)
        {
            return CreateActor(actorType, ActorRefs.Nobody, singleThreaded);
        }
        
        internal static ILeapActorRef CreateActor(Type actorType, ILeapActorRef parent, bool singleThreaded)
        {
            if (!typeof(Actor).IsAssignableFrom(actorType))
            {
                throw new ArgumentException("actorType is invalid type (is not derived from Actor)");
            }
            // Creation is serialised so the thread-static guard flag and the shutdown check cannot
            // interleave with Shutdown.
            lock (_sync)
            {
                if (_shutdown)
                {
                    throw new InvalidOperationException("actor system has been shut down");
                }
                // The flag is on only during construction so the Actor constructor accepts this
                // call.
                ActorCreationGuard.ActorSystemActive = true;
                var instance = (Actor)Activator.CreateInstance(actorType);
                ActorCreationGuard.ActorSystemActive = false;
                var initOptions = new ActorInitOptions(parent: parent, singleThreaded: singleThreaded);
                instance.Init(initOptions);

                // Children are owned by their parent's context, so only top-level actors join the
                // set.
                if (ActorRefs.Nobody.Equals(parent))
                {
                    _actors.Add(instance);
                }
                
                return instance;
            }
        }
        
        private static readonly HashSet<Actor> _actors = new HashSet<Actor>();
        internal static void OnActorStop(Actor actor)
        {
            lock (_sync)
            {
                // During shutdown the set is left alone while Shutdown still reads it.
                if (_shutdown)
                {
                    return;
                }
                _actors.Remove(actor);
            }
        }

        private static readonly object _sync = new object();
        private static bool _shutdown = false;

        /// <summary>
        /// Aborts every top-level actor and returns a task that completes when all of them and
        /// their children have stopped; later CreateActor calls throw.
        /// </summary>
        public static Task Shutdown()
        {
            lock (_sync)
            {
                _shutdown = true;
                foreach (var actor in _actors)
                {
                    actor.Abort();
                }
                return Task.WhenAll(_actors.Select(actor => actor.Stopped));
            }
        }
    }
}

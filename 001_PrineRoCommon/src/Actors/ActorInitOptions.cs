using System;

namespace PrineRo.Common.Actors
{
    /// <summary>
    /// Parent must be non-null; top-level actors pass ActorRefs.Nobody.
    /// </summary>
    internal sealed class ActorInitOptions
    {
        public ILeapActorRef Parent { get; }
        public bool SingleThreaded { get; }

        public ActorInitOptions(ILeapActorRef parent, bool singleThreaded)
        {
            if (parent == null)
            {
                throw new ArgumentNullException(nameof(parent));
            }
            Parent = parent;
            SingleThreaded = singleThreaded;
        }
    }
}

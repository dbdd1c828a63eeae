using System;
using System.Threading.Tasks;

namespace PrineRo.Common.Actors
{
    public static class ActorRefs
    {
        /// <summary>
        /// Null-object reference with an empty Guid id that drops all messages and ignores stop
        /// requests.
        /// </summary>
        public static readonly ILeapActorRef Nobody = new NoActorRef();

        private sealed class NoActorRef : ILeapActorRef
        {
            public Guid Id => Guid.Empty;
            /// <summary>
            /// Nobody never finishes, so waiting on its Stopped throws instead.
            /// </summary>
            public Task Stopped => throw new InvalidOperationException();

            public void Abort()
            {
            }
            public bool Equals(ILeapActorRef other)
            {
                if (other == null)
                {
                    return false;
                }
                // Any reference with the empty Guid id counts as Nobody.
                return other.Id == Id;
            }

            public void Stop()
            {
            }
            public void Tell(object message)
            {
            }
            public void Tell(object message, ILeapActorRef sender)
            {
            }
        }
    }
}

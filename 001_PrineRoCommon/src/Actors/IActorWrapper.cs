using System;

namespace PrineRo.Common.Actors
{
    /// <summary>
    /// Minimal fire-and-forget wrapper: Tell returns nothing, so a sender gets no result or failure
    /// signal from the call.
    /// </summary>
    public interface IActorWrapper
    {
        void Tell(Object message);
    }
}

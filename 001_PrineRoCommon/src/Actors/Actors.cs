using System;
using System.Net.Sockets;
using System.Threading.Tasks;
using PrineRo.Common.BusinessEntites;
using PrineRo.Common.Constants;
using NLog;


namespace PrineRo.Common.Actors
{
    /// <summary>
    /// Actor reference that is equatable to other references; the shown members expose Id, so an
    /// implementer comparing by Id keeps equality stable across instances.
    /// </summary>
    public interface ILeapActorRef : IEquatable< ILeapActorRef >
    {
        Guid Id { get; }

        void Tell( Object message );
        /// <summary>
        /// Overload that also passes the sender, so the receiver has a reference it can reply to.
        /// </summary>
        void Tell( Object message, ILeapActorRef sender );
        /// <summary>
        /// Abort and Stop are separate members; an implementation can end the actor in two
        /// different ways.
        /// </summary>
        void Abort();
        void Stop();
        /// <summary>
        /// Task the caller can await to learn when the actor has stopped, instead of polling.
        /// </summary>
        Task Stopped { get; }
    }

    /// <summary>
    /// Runs actions on the dispatcher's own scheduling; disposable, so the owner must dispose it to
    /// release its resources.
    /// </summary>
    public interface ITaskDispatcher : IDisposable
    {
        void Dispatch( Action action );
    }

}

using System;

namespace PrineRo.Common.Actors
{
    /// <summary>
    /// Thread-static, so the flag set during creation is seen only on the creating thread.
    /// </summary>
    internal static class ActorCreationGuard
    {
        [ThreadStatic] private static bool _actorSystemActive;

        public static bool ActorSystemActive
        {
            get { return _actorSystemActive; }
            set { _actorSystemActive = value; }
        }
    }
}

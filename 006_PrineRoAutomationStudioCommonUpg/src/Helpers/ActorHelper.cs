using System;
using Akka.Actor;
using PrineRo.Common.Global.Logging;

namespace PrineRo.AutomationStudio.Common.Helpers
{
    public static class ActorHelper
    {
        private static readonly ILog logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// Wraps a receive handler so that an exception is logged instead of restarting the actor.
        /// </summary>
        public static UntypedReceive ExecuteBecomeSafe(Action<object> receive)
        {
            return message =>
            {
                try
                {
                    receive(message);
                }
                catch (Exception e)
                {
                    logger.Error(e, $"Could not handle message {message?.GetType().Name}");
                }
            };
        }
    }
}

using Akka.Actor;

using Mono.Unix;
using Mono.Unix.Native;

using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Global.Logging;

using PrineRo.Logic.DaldeRo.Server.Messages;
using PrineRo.Logic.DaldeRo.Shared;
using PrineRo.OSX.Adapter.Daemon;

namespace PrineRo.OSX.Adapter
{
    /// <summary>
    /// The daemon's start: runs the adapter with the agent app until SIGINT (Ctrl+C) or SIGTERM.
    /// </summary>
    internal static class Program
    {
        private sealed class DaemonActor : UntypedActor
        {
            private readonly ILog _logger = AppLogger.GetForCurrentClass();

            protected override void PreStart()
            {
                var features = new FeaturesDetector().Detect();
                _logger.Info($"features: {features.System}, {features.Displays.Length} display(s)");
                // Created before the adapter, so the marker already exists when the adapter
                // starts.
                Context.ActorOf<DeviceMarkerActor>("marker");
                // Sent from inside the actor, so the adapter's replies come back to this actor's
                // OnReceive.
                Context.ActorOf<AdapterActor>("adapter")
                       .Tell(new StartAgentApplicationMessage(new GraphicsSettings(-1, Resolution.Native)));
            }

            /// <summary>
            /// Logs every message, so none is passed on as unhandled.
            /// </summary>
            protected override void OnReceive(object message)
            {
                _logger.Info($"adapter reports {message.GetType().Name}: {message}");
            }
        }

        private static void Main()
        {
            AppLogger.ConfigureConsoleTarget();
            var system = ActorSystem.Create("osx-adapter");
            system.ActorOf<DaemonActor>("daemon");
            UnixSignal.WaitAny(new[] { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) });
            // Waits for every actor to stop before the last line is logged and the process exits.
            system.Terminate().Wait();
            AppLogger.GetForCurrentClass().Info("stopped");
        }
    }
}

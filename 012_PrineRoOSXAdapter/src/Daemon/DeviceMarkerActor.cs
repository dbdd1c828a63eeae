using System;
using System.Diagnostics;

using Akka.Actor;

using PrineRo.Common.Global.Logging;

using PrineRo.Logic.DaldeRo.Shared;
using PrineRo.Logic.DaldeRo.Shared.Messages.Client;
using PrineRo.OSX.Adapter.Infrastructure;

namespace PrineRo.OSX.Adapter.Daemon
{
    /// <summary>
    /// Keeps at most one display-marker process alive and kills it when a new mark arrives or the
    /// actor stops.
    /// </summary>
    internal sealed class DeviceMarkerActor : UntypedActor
    {
        private readonly ILog _logger = AppLogger.GetForCurrentClass();

        public sealed class StartMessage
        {
            public StartMessage() { }
        }

        public sealed class StopMessage
        {
            public StopMessage() { }
        }

        private Process _current;

        protected override void OnReceive(object message)
        {
            if (message is MarkDeviceMessage msg)
            {
                Mark(msg);
            }
            else
            {
                Unhandled(message);
            }
        }

        public void Mark(MarkDeviceMessage message)
        {
            if (_current != null)
            {
                FinishProcess(_current);
                _current = null;
            }

            try
            {
                _current = InteropHelper.MarkDisplay(message.DeviceIndex, ProtocolSettings.MarkDisplayTimeMs);
                _logger.Info($"successfully created marker process");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"error when creating marker process");
            }
        }

        private void FinishProcess(Process process)
        {
            try
            {
                // The process may have already exited on its own, so a kill failure is only
                // logged.
                process.Kill();
            }
            catch (Exception ex)
            {
                _logger.Debug(ex, "error when tried to kill the marking process");
            }

            process.Dispose();
        }

        protected override void PostStop()
        {
            // Kills any running marker so it does not outlive the actor.
            if (_current != null)
            {
                FinishProcess(_current);
                _current = null;
            }
        }
    }
}

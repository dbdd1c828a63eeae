using System;

using Akka.Actor;

using PrineRo.Common.Abstractions;
using PrineRo.Common.Global.Logging;

using PrineRo.Logic.DaldeRo.Shared;
using PrineRo.Logic.DaldeRo.Shared.Messages.Client;
using PrineRo.Logic.DaldeRo.Shared.Messages.Internal;
using PrineRo.Logic.DaldeRo.Shared.Messages.Server;
using PrineRo.OSX.Adapter.Infrastructure;
using PrineRo.OSX.Adapter.Infrastructure.Messages;

namespace PrineRo.OSX.Adapter.Daemon
{
    /// <summary>
    /// The agent app of the user's session: prepares the screens, applies resolution changes and
    /// reports the screens, its errors and its failure to the adapter.
    /// </summary>
    internal sealed class UserAppActor : UntypedActor
    {
        private readonly ILog _logger = AppLogger.GetForCurrentClass();

        public sealed class InitMessage
        {
            public IPlatform Platform { get; }
            public GraphicsSettings GraphicsSettings { get; }

            public InitMessage(IPlatform platform, GraphicsSettings graphicsSettings)
            {
                Platform = platform;
                GraphicsSettings = graphicsSettings;
            }
        }

        private ScreenHelper.PreparationResult _preparation;
        private GraphicsSettings _graphicsSettings;

        protected override void OnReceive(object message)
        {
            switch (message)
            {
                case InitMessage m:
                    Init(m);
                    break;
                case SetResolutionMessage m:
                    SetResolution(m);
                    break;
                // Prepares the changed displays with the settings in force; if that fails the app
                // cannot go on.
                case DisplayConfigurationChangedMessage _:
                    try
                    {
                        Prepare(_graphicsSettings);
                    }
                    catch (Exception ex)
                    {
                        Fail(ex);
                    }
                    break;
                default:
                    Unhandled(message);
                    break;
            }
        }

        private void Init(InitMessage message)
        {
            try
            {
                _preparation = ScreenHelper.Prepare(Self, message.GraphicsSettings);
                _graphicsSettings = message.GraphicsSettings;
            }
            catch (Exception ex)
            {
                Fail(ex);
                return;
            }

            Context.Parent.Tell(new AgentReadyMessage(_preparation.ScreensConfiguration));
        }

        private void SetResolution(SetResolutionMessage message)
        {
            try
            {
                var graphicsSettings = new GraphicsSettings(message.ScreenIndex, message.Resolution);
                Prepare(graphicsSettings);
                _graphicsSettings = graphicsSettings;
            }
            catch (Exception ex)
            {
                var text = $"can't set resolution {message.Resolution} on screen {message.ScreenIndex}";
                _logger.Error(ex, text);
                Context.Parent.Tell(new ErrorMessage(text));
            }
        }

        /// <summary>
        /// Replaces the current preparation and reports the screens when they changed.
        /// </summary>
        private void Prepare(GraphicsSettings graphicsSettings)
        {
            var preparation = ScreenHelper.Prepare(Self, graphicsSettings);
            _preparation.ConfigurationChangeSubscription.Dispose();
            var changed = !preparation.ScreensConfiguration.Equals(_preparation.ScreensConfiguration);
            _preparation = preparation;
            if (changed)
            {
                Context.Parent.Tell(new ScreensConfigurationMessage(preparation.ScreensConfiguration));
            }
        }

        private void Fail(Exception ex)
        {
            _logger.Error(ex, "user app failed");
            Context.Parent.Tell(new AgentFailMessage(ex.Message));
        }

        protected override void PostStop()
        {
            _preparation?.ConfigurationChangeSubscription.Dispose();
        }
    }
}

using System;

using Akka.Actor;

using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Global.Logging;

using PrineRo.Logic.DaldeRo.Server.Messages;
using PrineRo.Logic.DaldeRo.Shared;
using PrineRo.Logic.DaldeRo.Shared.Messages;
using PrineRo.Logic.DaldeRo.Shared.Messages.Client;
using PrineRo.Logic.DaldeRo.Shared.Messages.Internal;
using PrineRo.Logic.DaldeRo.Shared.Messages.Server;
using PrineRo.OSX.Adapter.Infrastructure;

namespace PrineRo.OSX.Adapter.Daemon
{
    /// <summary>
    /// Supervises the user-session app actor: starts it, forwards messages in both directions, and
    /// recreates it after failures until the limits are hit.
    /// </summary>
    internal sealed class AdapterActor : UntypedActor
    {
        private static readonly string thisName = "AdapterActor";

        private readonly ILog _logger = AppLogger.GetForCurrentClass();

        private enum State { NotStarted, Starting, Started, Broken }

        private State _state;
        private bool _firstCreated;
        private int _sequentialFails;
        private IActorRef _userApp;
        private ScreensConfiguration _screensConfiguration;
        private EventChecker _eventChecker;
        private GraphicsSettings _graphicsSettings;

        private const int MaxSequentialFails = 10;

        public AdapterActor()
        {
            _state = State.NotStarted;
            _firstCreated = false;
        }

        protected override void OnReceive(object message)
        {
            switch (message)
            {
                // Start is honoured only once; later start messages fall through to Unhandled.
                case StartAgentApplicationMessage m when _state == State.NotStarted:
                    StartAgentApplication(m);
                    break;
                case RestartAgentApplicationMessage m:
                    RestartAgentApplication();
                    break;
                case StopAgentApplicationMessage m:
                    StopUserApp(m.Sender);
                    break;
                // Only a readiness message from the current child counts, so one from a stopped
                // child is ignored.
                case AgentReadyMessage m
                    when _state == State.Starting && Sender == _userApp:
                    UserAppConnected(m);
                    break;
                case IInputMessage m when _state == State.Started:
                    ToUserApp(m);
                    break;
                // A fail of the current child counts while it starts too, so repeated start
                // failures reach the consecutive-failure limit.
                case AgentFailMessage m when _state != State.Broken && Sender == _userApp:
                    Fail(m);
                    break;
                case SetResolutionMessage m when _state == State.Started:
                    ToUserApp(m);
                    break;
                // Errors from the current child are forwarded in any state.
                case ErrorMessage m when Sender == _userApp:
                    FromUserApp(m);
                    break;
                case ServerMessage m when _state == State.Started && Sender == _userApp:
                    FromUserApp(m);
                    break;
                default:
                    Unhandled(message);
                    break;
            }
        }

        private void StopUserApp(string sender)
        {
            if (_userApp != null)
            {
                Context.Stop(_userApp);
            }
        }

        private void RestartAgentApplication()
        {
            StopUserApp(thisName);
            ChangeState(State.Starting);
            StartUserApp();
        }

        /// <summary>
        /// Recreates the child; more than MaxSequentialFails fails in a row, or too many within the
        /// event checker window, moves to Broken and escalates to the parent.
        /// </summary>
        private void Fail(AgentFailMessage message)
        {
            _logger.Info("user app fail. recreating.");

            Context.Stop(Sender);
            _sequentialFails++;

            if (_sequentialFails > MaxSequentialFails || _eventChecker.LimitExceeded())
            {
                _logger.Error("user app fails too often.");
                ChangeState(State.Broken);
                Context.Parent.Tell(message);
                return;
            }

            ChangeState(State.Starting);
            StartUserApp();
        }

        private void UserAppConnected(AgentReadyMessage message)
        {
            _logger.Info("user app connected");

            ChangeState(State.Started);
            // A successful connection resets the consecutive failure count.
            _sequentialFails = 0;

            // The first connection forwards the ready message itself; later reconnects send a
            // screens message only when the configuration changed.
            if (!_firstCreated)
            {
                _screensConfiguration = message.ScreensConfiguration;
                // After a connection the user app has already applied the resolution, so restarts
                // request native resolution on the active screen.
                _graphicsSettings = new GraphicsSettings(message.ScreensConfiguration.ActiveScreenIndex, Resolution.Native);
                _firstCreated = true;
                Context.Parent.Tell(message);
                return;
            }

            if (!_screensConfiguration.Equals(message.ScreensConfiguration))
            {
                Context.Parent.Tell(new ScreensConfigurationMessage(message.ScreensConfiguration));
            }
            _screensConfiguration = message.ScreensConfiguration;
            _graphicsSettings = new GraphicsSettings(message.ScreensConfiguration.ActiveScreenIndex, Resolution.Native);
        }

        private void StartAgentApplication(StartAgentApplicationMessage message)
        {
            _logger.Info("init");

            _sequentialFails = 0;
            // Failure limit: MaxSequentialFails events within 20 seconds.
            _eventChecker = new EventChecker(MaxSequentialFails, TimeSpan.FromSeconds(20));
            _firstCreated = false;
            _graphicsSettings = message.GraphicsSettings;
            StartUserApp();
            ChangeState(State.Starting);
        }

        private void ToUserApp(IIOMessage message)
        {
            _userApp.Tell(message);
        }

        private void FromUserApp(ServerMessage message)
        {
            if (message is ScreensConfigurationMessage msg)
            {
                _screensConfiguration = msg.ScreensConfiguration;
            }

            Context.Parent.Tell(message);
        }

        private void StartUserApp()
        {
            _userApp = Context.ActorOf<UserAppActor>();
            _userApp.Tell((new UserAppActor.InitMessage(OSXPlatform.Instance, _graphicsSettings)) );
        }

        private void ChangeState(State newState)
        {
            _logger.Info($"state change: {_state} -> {newState}");
            _state = newState;
        }

        protected override void PostStop()
        {
            _logger.Debug("agent actor disposing");
        }
    }
}

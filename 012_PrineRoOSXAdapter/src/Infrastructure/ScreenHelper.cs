using System;
using System.Linq;

using Akka.Actor;

using PrineRo.Common.BusinessEntities;

using PrineRo.Logic.DaldeRo.Shared;
using PrineRo.OSX.Adapter.Infrastructure.Exceptions;
using PrineRo.OSX.Adapter.Infrastructure.Messages;

namespace PrineRo.OSX.Adapter.Infrastructure
{
    internal static class ScreenHelper
    {
        public sealed class PreparationResult
        {
            public ScreensConfiguration ScreensConfiguration { get; }
            public DisplayDevicesConfiguration DisplaysConfiguration { get; }
            public IDisposable ConfigurationChangeSubscription { get; }

            public PreparationResult(ScreensConfiguration screensConfiguration,
                                     DisplayDevicesConfiguration displaysConfiguration,
                                     IDisposable configurationChangeSubscription)
            {
                ScreensConfiguration = screensConfiguration;
                DisplaysConfiguration = displaysConfiguration;
                ConfigurationChangeSubscription = configurationChangeSubscription;
            }
        }

        /// <summary>
        /// Optionally applies the requested resolution, picks the active screen, and subscribes to
        /// display changes; the caller owns the returned subscription.
        /// </summary>
        public static PreparationResult Prepare(IActorRef actor, GraphicsSettings graphicsSettings)
        {
            var displaysConfiguration = GetDisplaysConfiguration();
            int? overridedScreenIndex = null;

            // An out-of-range ScreenIndex, such as -1, leaves every display as it is.
            if (graphicsSettings.ScreenIndex >= 0 && graphicsSettings.ScreenIndex < displaysConfiguration.Devices.Length)
            {
                displaysConfiguration = ConfigureSelectedDevice(displaysConfiguration,
                                                                graphicsSettings.ScreenIndex,
                                                                graphicsSettings.Resolution);
                overridedScreenIndex = graphicsSettings.ScreenIndex;
            }

            // Preference order: the display with the active window, then the configured display,
            // then the primary display, then index 0.
            var activeScreenIndex =
                GetIndexOfScreenWithActiveWindow(displaysConfiguration) ??
                overridedScreenIndex ??
                displaysConfiguration.PrimaryDeviceIndex() ??
                0;

            // Subscribe before the recheck so a change happening between the two reads still
            // reaches the actor.
            var configurationChangeSubscription = SubscribeOnDisplaysConfigurationChanges(actor);

            try
            {
                EnsureSameDispaysConfiguration(displaysConfiguration);
            }
            catch
            {
                // Unsubscribe on failure because no result carries the subscription back to the
                // caller.
                configurationChangeSubscription.Dispose();
                throw;
            }

            return new PreparationResult(displaysConfiguration.ToScreensConfiguration(activeScreenIndex),
                                         displaysConfiguration,
                                         configurationChangeSubscription);
        }

        private static int? GetIndexOfScreenWithActiveWindow(DisplayDevicesConfiguration configuration)
        {
            var screenId = InteropHelper.GetIdOfDisplayWithActiveWindow();
            return screenId == null ? null : configuration.DeviceIndex(screenId.Value);
        }

        private static IDisposable SubscribeOnDisplaysConfigurationChanges(IActorRef actor)
        {
            // The display id is ignored; any reconfiguration just notifies the actor.
            Action<uint> hook = displayId =>
                {
                    actor.Tell(new DisplayConfigurationChangedMessage());
                };

            GlobalEvents.OnDisplayReconfiguration += hook;
            return new EventHook(() => GlobalEvents.OnDisplayReconfiguration -= hook);
        }

        private sealed class EventHook : IDisposable
        {
            private readonly Action unsubscribe;

            public EventHook(Action unsubscribe)
            {
                this.unsubscribe = unsubscribe;
            }

            public void Dispose()
            {
                unsubscribe();
            }
        }

        /// <summary>
        /// Throws if the displays differ from the given snapshot, so the result never describes a
        /// stale layout.
        /// </summary>
        private static void EnsureSameDispaysConfiguration(DisplayDevicesConfiguration previousConfiguration)
        {
            var newConfiguration = GetDisplaysConfiguration();
            if (!newConfiguration.Equals(previousConfiguration))
            {
                throw new Exception("display devices configuration has changed");
            }
        }

        private static DisplayDevicesConfiguration GetDisplaysConfiguration()
        {
            var devices = InteropHelper.GetDisplayDevices();
            if (!devices.Any())
            {
                throw new Exception("No displays found");
            }

            var configuration = new DisplayDevicesConfiguration(devices);

            return configuration;
        }

        private static DisplayDevicesConfiguration ConfigureSelectedDevice(DisplayDevicesConfiguration configuration,
                                                                           int displayIndex, Resolution resolution)
        {
            if (!InteropHelper.SetResolution(configuration.Get(displayIndex), resolution))
            {
                throw new SettingResolutionException(resolution);
            }

            // Re-read after the change so the returned configuration reflects the new resolution.
            var updatedConfiguration = GetDisplaysConfiguration();
            if (updatedConfiguration.Devices.Length != configuration.Devices.Length)
            {
                throw new Exception("number of display devices has changed");
            }

            return updatedConfiguration;
        }
    }
}

using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Akka.Actor;
using Akka.Event;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Global;
using PrineRo.Logic.DaldeRo.Server.Exceptions;
using PrineRo.Logic.DaldeRo.Server.Messages;
using PrineRo.Logic.DaldeRo.Shared;
using PrineRo.Logic.DaldeRo.Shared.Messages;
using PrineRo.Logic.DaldeRo.Shared.Messages.Client;
using PrineRo.Logic.DaldeRo.Shared.Messages.Internal;
using PrineRo.Logic.DaldeRo.Shared.Messages.Server;
using PrineRo.OSX.Adapter.Daemon;
using PrineRo.OSX.Adapter.Infrastructure;
using Xunit;

namespace PrineRo.Tests
{
    /// <summary>
    /// The OSX adapter daemon on the macOS stand-in (stubs/macOS): displays 1 (2560x1600, main) and
    /// 2 (1920x1080) side by side; its tools go on PATH here.
    /// </summary>
    public class AgentTests : Akka.TestKit.Xunit2.TestKit
    {
        private sealed class KeyInput : IInputMessage
        {
        }

        static AgentTests()
        {
            Environment.SetEnvironmentVariable("PATH", StubTools() + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        /// <summary>
        /// xUnit makes a new instance for each test, and the display state lives in static fields.
        /// Resetting both displays to their native modes here keeps one test's resolution changes
        /// out of the next.
        /// </summary>
        public AgentTests()
        {
            foreach (var device in InteropHelper.GetDisplayDevices())
            {
                InteropHelper.SetResolution(device, Resolution.Native);
            }
        }

        /// <summary>
        /// CallerFilePath is filled in at compile time with this source file's path. The tools
        /// folder is therefore found beside the sources, not the build output, and the sources must
        /// be present when the tests run.
        /// </summary>
        private static string StubTools([CallerFilePath] string path = null)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", "stubs", "macOS", "bin"));
        }

        private IActorRef StartAdapter(GraphicsSettings settings)
        {
            // ChildActorOf makes TestActor the adapter's parent, so what the adapter sends its
            // parent reaches ExpectMsg.
            var adapter = ChildActorOf(Props.Create<AdapterActor>());
            adapter.Tell(new StartAgentApplicationMessage(settings));
            return adapter;
        }

        [Fact]
        public void AdapterReportsReadyAndForwardsToAndFromTheAgentApp()
        {
            var adapter = StartAdapter(new GraphicsSettings(-1, Resolution.Native));
            var ready = ExpectMsg<AgentReadyMessage>().ScreensConfiguration;
            // Display 2 starts at x = 2560, the width of display 1 at its native mode.
            Assert.Equal(new[] { new Rectangle(0, 0, 2560, 1600), new Rectangle(2560, 0, 1920, 1080) }, ready.Screens);
            Assert.Equal(0, ready.ActiveScreenIndex);

            // 1280x720 is one of display 2's modes, so the change succeeds, and the changed screen
            // is then reported as active.
            adapter.Tell(new SetResolutionMessage(1, new Resolution(1280, 720)));
            var changed = ExpectMsg<ScreensConfigurationMessage>().ScreensConfiguration;
            Assert.Equal(new Rectangle(2560, 0, 1280, 720), changed.Screens[1]);
            Assert.Equal(1, changed.ActiveScreenIndex);

            // Display 2 has no 800x600 mode, so the adapter answers with an error instead of a new
            // configuration.
            adapter.Tell(new SetResolutionMessage(1, new Resolution(800, 600)));
            ExpectMsg<ErrorMessage>();

            // a restarted agent app prepares the screens of the first ready again, and the parent gets the new screens
            adapter.Tell(new RestartAgentApplicationMessage());
            Assert.Equal(0, ExpectMsg<ScreensConfigurationMessage>().ScreensConfiguration.ActiveScreenIndex);

            // the agent app has no input handling here, so the forwarded input shows as unhandled by it
            Sys.EventStream.Subscribe(TestActor, typeof(UnhandledMessage));
            var input = new KeyInput();
            adapter.Tell(input);
            // A recipient whose parent is the adapter is the agent app itself.
            ExpectMsg<UnhandledMessage>(m => m.Message == input && m.Recipient.Path.Parent == adapter.Path);
        }

        [Fact]
        public async Task AdapterRecreatesAFailedAgentAppWithNativeResolutionOnTheActiveScreen()
        {
            var adapter = StartAdapter(new GraphicsSettings(1, new Resolution(1280, 720)));
            Assert.Equal(new Rectangle(2560, 0, 1280, 720), ExpectMsg<AgentReadyMessage>().ScreensConfiguration.Screens[1]);

            // The wildcard assumes the agent app is the adapter's only child; resolving gives up
            // after 3 s.
            var app = await Sys.ActorSelection(adapter.Path / "*").ResolveOne(TimeSpan.FromSeconds(3));
            // The app is passed as sender so the adapter sees the failure as coming from its own
            // child.
            adapter.Tell(new AgentFailMessage("lost"), app); // as the agent app reports its failure

            var screens = ExpectMsg<ScreensConfigurationMessage>().ScreensConfiguration;
            // The recreated app uses display 2's native mode (1920x1080), not the 1280x720 of the
            // settings.
            Assert.Equal(new Rectangle(2560, 0, 1920, 1080), screens.Screens[1]);
            Assert.Equal(1, screens.ActiveScreenIndex);
        }

        [Fact]
        public void AdapterGoesBrokenWhenTheAgentAppKeepsFailing()
        {
            // display 1 has no 800x600 mode, so every agent app fails to start; only Broken is reported
            StartAdapter(new GraphicsSettings(0, new Resolution(800, 600)));
            // The wait is longer than the usual default because several failed starts come before
            // Broken.
            ExpectMsg<AgentFailMessage>(TimeSpan.FromSeconds(10));
            // Nothing may follow Broken.
            ExpectNoMsg(TimeSpan.FromMilliseconds(500));
        }

        /// <summary>
        /// This needs Linux /proc. A script's cmdline reads interpreter, script path, arguments,
        /// separated by NUL. So a[1] is the tool and a[2] the display id, and fewer than three
        /// parts are skipped.
        /// </summary>
        private static string[] MarkedDisplays()
        {
            return Directory.GetDirectories("/proc")
                            .Select(d => File.Exists(d + "/cmdline") ? File.ReadAllText(d + "/cmdline").Split('\0') : new string[0])
                            .Where(a => a.Length > 2 && a[1].EndsWith("/mark-display"))
                            .Select(a => a[2])
                            .ToArray();
        }

        [Fact]
        public void MarkerKeepsOneMarkedDisplayUntilStopped()
        {
            var marker = Sys.ActorOf<DeviceMarkerActor>();
            marker.Tell(new MarkDeviceMessage(1));
            // Index 1 is display id 2. AwaitAssert retries because the tool process starts
            // asynchronously.
            AwaitAssert(() => Assert.Equal(new[] { "2" }, MarkedDisplays()));

            // Marking another display must end the previous marker, leaving one process.
            marker.Tell(new MarkDeviceMessage(0));
            AwaitAssert(() => Assert.Equal(new[] { "1" }, MarkedDisplays()));

            // Stopping the actor must also end its marker process.
            Sys.Stop(marker);
            AwaitAssert(() => Assert.Empty(MarkedDisplays()));
        }

        [Fact]
        public void FeaturesListTheDisplaysWithTheirModes()
        {
            var features = new FeaturesDetector().Detect();
            Assert.Equal(SystemType.OSX, features.System);
            Assert.Equal(new uint[] { 1, 2 }, features.Displays.Select(d => d.Device.Id));
            // Modes come in the order the display lists them, native first.
            Assert.Equal(new[] { new Resolution(1920, 1080), new Resolution(1280, 720) }, features.Displays[1].Modes);
        }

        [Fact]
        public void FeaturesDetectionIsRefusedWhileTooManyRun()
        {
            var detector = new FeaturesDetector();
            Thread[] waiting;
            DetectionException refused = null;
            // Monitor locks are reentrant, so this thread's own detections get through while the
            // 19 threads block inside.
            lock (InteropHelper.Sync)
            {
                waiting = Enumerable.Range(0, 19).Select(_ => new Thread(() => detector.Detect())).ToArray();
                Array.ForEach(waiting, t => t.Start());
                // this thread holds the lock, so its own detections pass until the 19 others wait inside
                var deadline = DateTime.UtcNow.AddSeconds(10);
                // The deadline stops the loop if no refusal ever comes; refused then stays null
                // and the assert fails.
                while (refused == null && DateTime.UtcNow < deadline)
                {
                    try
                    {
                        detector.Detect();
                        Thread.Sleep(1);
                    }
                    catch (DetectionException ex)
                    {
                        refused = ex;
                    }
                }
            }

            Assert.Equal(DetectionException.ErrorCode.Locked, refused?.Code);
            // Once the lock is released, every blocked detection must finish within 5 s.
            Assert.All(waiting, t => Assert.True(t.Join(TimeSpan.FromSeconds(5))));
            // With none running, a detection is accepted again.
            detector.Detect();
        }

        [Fact]
        public void PlatformClipboardRoundTrip()
        {
            // The newline checks that line breaks survive the clipboard.
            Assert.True(OSXPlatform.Instance.TrySetText("agent\nclipboard"));
            Assert.True(OSXPlatform.Instance.TryGetText(out var text));
            Assert.Equal("agent\nclipboard", text);
        }

        [Fact]
        public void TerminalRunsACommandInBashFromTheHomeFolder()
        {
            var terminal = new TerminalOSX();
            // "~" as the working folder is the home folder; pwd ends its output with a newline.
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\n", terminal.Execute("pwd", "~"));
            // A non-zero exit code surfaces as InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => terminal.Execute("exit 3", null));
            // Quotes inside the command keep their arguments whole.
            Assert.Equal("a  b a\"b\n", terminal.Execute("echo \"a  b\" a\\\"b", null));
        }
    }
}

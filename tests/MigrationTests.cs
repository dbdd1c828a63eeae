/*
 * Runs the old-to-new data migration once on a copy of stored test data and checks the databases
 * it produces. MigrationRun is an xUnit class fixture, created once for MigrationTests. It copies
 * the data into a temporary root and points the preferences at the copied config and assets
 * folder. It then starts the controller and drives MigrationActor through a forwarding actor,
 * recording each progress state until the finish message. Tests read the resulting SQLite files
 * through Query. The preferences path and the DB layer are static, so these tests sit in a
 * collection that runs without parallelism.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Akka.Actor;
using Akka.TestKit.Xunit2;
using Calvanix.Migration;
using Calvanix.Migration.PrineRo2Calvanix;
using Dapper;
using Newtonsoft.Json.Linq;
using PrineRo.AutomationController;
using PrineRo.AutomationController.Repositories;
using PrineRo.Entities.Enums;
using PrineRo.Models.Constants;
using Xunit;

namespace PrineRo.Tests
{
    /// <summary>
    /// Starts the controller on a copy of the hand-made old data and migrates it once through
    /// MigrationActor, as the controller start does.
    /// </summary>
    public sealed class MigrationRun : TestKit
    {
        /// <summary>
        /// A unique root per fixture, so the copied data and all databases written under it belong
        /// to this run only.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "migration-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled only in the constructor, in the order the progress messages arrive.
        /// </summary>
        public readonly List<ControllerState> States = new List<ControllerState>();
        /// <summary>
        /// The same folder is given to the preferences, and Query opens its databases here.
        /// </summary>
        public string Assets => Path.Combine(Root, "Assets");

        /// <summary>
        /// Forwards every message it receives to the probe, so replies to the migration it starts
        /// reach TestActor, where ReceiveOne reads them.
        /// </summary>
        private sealed class Starter : ReceiveActor
        {
            private readonly IActorRef migration;

            public Starter(IActorRef migration, IActorRef probe)
            {
                this.migration = migration;
                ReceiveAny(message => probe.Tell(message));
            }

            /// <summary>
            /// PreStart runs as soon as the actor is created, so creating it in the constructor is
            /// what starts the migration.
            /// </summary>
            protected override void PreStart() => MigrationActor.Run(migration);
        }

        /// <summary>
        /// The order matters: the data is copied first, the preferences path is pointed at the
        /// copied controller.config before the preferences are read, and the assets folder is set
        /// before the controller starts and the migration runs.
        /// </summary>
        public MigrationRun()
        {
            Copy(DataFolder(), Root);
            PreferencesMigrateManager.PreferencesPath = Path.Combine(Root, "controller.config");
            var preferences = PreferencesMigrateManager.Instance.Preferences;
            preferences.AssetsFolder = Assets;

            Program.Start(preferences);

            Sys.ActorOf(Props.Create(() => new Starter(Sys.ActorOf(Props.Create<MigrationActor>()), TestActor)));
            object message;
            // Each message before the finish is cast to a progress message, so any other type
            // throws. ReceiveOne waits up to two minutes and yields null on timeout, and reading
            // State from null throws, so a stalled migration fails the fixture instead of hanging.
            while (!((message = ReceiveOne(TimeSpan.FromMinutes(2))) is MigrationActor.FinishMigrationMessage))
                States.Add(((MigrationActor.ProgressMigrationMessage)message).State);
        }

        /// <summary>
        /// As in the flowchart tests, the data is located relative to this source file.
        /// </summary>
        private static string DataFolder([CallerFilePath] string source = null)
        {
            return Path.Combine(Path.GetDirectoryName(source), "Data", "PrineRo");
        }

        /// <summary>
        /// Recursive copy. File.Copy does not overwrite, which is fine because the target root is
        /// new.
        /// </summary>
        private static void Copy(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            foreach (var folder in Directory.GetDirectories(source))
                Copy(folder, Path.Combine(target, Path.GetFileName(folder)));
        }

        public List<T> Query<T>(string database, string sql, object parameters = null)
        {
            using (var connection = new SQLiteConnection($"Data Source={Path.Combine(Assets, database)}; BinaryGUID=False;"))
                return connection.Query<T>(sql, parameters).ToList();
        }

        /// <summary>
        /// The base shuts down the actor system first. Clearing the SQLite pools releases pooled
        /// connections that could keep the files open and block the recursive delete.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            SQLiteConnection.ClearAllPools();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// The DB layer's static state (DBContainer, CommandRegistry) is shared, so these tests run
    /// alone, after the parallel ones.
    /// </summary>
    [CollectionDefinition("DBContainer", DisableParallelization = true)]
    public class DBContainerCollection
    {
    }

    /// <summary>
    /// Joins the collection declared above, so these tests never run alongside other tests.
    /// </summary>
    [Collection("DBContainer")]
    public class MigrationTests : IClassFixture<MigrationRun>
    {
        /// <summary>
        /// File name of the main database, used by most queries.
        /// </summary>
        private const string Main = "CALVANIX.DB.sqlite";
        private readonly MigrationRun run;

        public MigrationTests(MigrationRun run)
        {
            this.run = run;
        }

        [Fact]
        public void ReportsEachMigrationStateInOrderAndNothingWithoutAssetsFolder()
        {
            // Compared as strings, so a failure shows state names.
            Assert.Equal(new[]
            {
                ControllerState.MigrateSettings, ControllerState.MigrateFlows, ControllerState.MigrateEnvironments,
                ControllerState.MigrateScheduler, ControllerState.MigrateDashboards, ControllerState.MigrateReports,
                ControllerState.MigrateVariables
            }.Select(b => b.ToString()), run.States.Select(b => b.ToString()));

            // This part reuses the shared preferences but points them at a folder that does not
            // exist. ImportAll is then expected to report no state at all. Later tests only query
            // the fixture's databases through run.Assets, so the changed preference does not reach
            // them.
            var states = new List<ControllerState>();
            PreferencesMigrateManager.Instance.Preferences.AssetsFolder = Path.Combine(run.Root, "Missing");
            PrineRo2CalvanixDataMigrate.ImportAll(states.Add);
            Assert.Empty(states);
        }

        [Fact]
        public void MigratesSettingsFromControllerConfig()
        {
            // Dapper fills the tuple by column order; SQLite integers come back as long, hence
            // 587L.
            var smtp = run.Query<(string Server, long Port, string Username)>("CALVANIX.DB.Settings.sqlite", "SELECT Server, Port, Username FROM SmtpSettings").Single();
            Assert.Equal(("smtp.example.com", 587L, "mailer"), smtp);
            Assert.Equal(200L, run.Query<long>("CALVANIX.DB.Settings.sqlite", "SELECT RetentionPolicyNumber FROM RetentionSettings").Single());
            Assert.Equal("proxy.example.com:8080", run.Query<string>("CALVANIX.DB.Settings.sqlite", "SELECT HttpProxy FROM WebCaseProxySettings").Single());
            // A controller proxy without credentials keeps its address.
            Assert.Equal(("gateway.example.com:3128", false), run.Query<(string, bool)>("CALVANIX.DB.Settings.sqlite", "SELECT Address, BypassProxyInLocalConnection FROM HttpProxySettings").Single());
        }

        [Fact]
        public void MigratesProjectsWithFlowsSubFlowsElementsImagesDataFilesAndRevisions()
        {
            // Both Archive/folder.ltf files and Archive/Broken/project.json are damaged: the project
            // is skipped, and the elements of WebElements/Archive go to their project.
            Assert.Superset(new HashSet<string> { "Team", "Billing", "Demo", "Smoke", "Login", "Old smoke", "Login Sub-flow", "Greeting group",
                "Login button", "Old login button", "Old logout button", "OK button", "Logo", "Icons", "Star", "users.csv" },
                new HashSet<string>(run.Query<string>(Main, "SELECT m.Title FROM FlowTreeHierarchyItem h JOIN HierarchyItemMetadata m ON m.Id = h.MetadataId")));
            // The items of each folder form one chain of siblings.
            Assert.All(run.Query<long>(Main, "SELECT COUNT(*) FROM FlowTreeHierarchyItem h JOIN FlowTreeHierarchyItemSortOrder s ON s.Id = h.Id "
                + "WHERE s.PreviousSiblingId IS NULL GROUP BY h.ParentId"), heads => Assert.Equal(1, heads));
            // Two flows and two sub-flows are expected, against four flowchart rows.
            Assert.Equal(2, run.Query<long>(Main, "SELECT COUNT(*) FROM FlowInfo").Single());
            Assert.Equal(2, run.Query<long>(Main, "SELECT COUNT(*) FROM SubFlowInfo").Single());
            Assert.Equal(4, run.Query<long>(Main, "SELECT COUNT(*) FROM Flowchart").Single());
            // The custom block and the group block each point at their stored sub-flow.
            Assert.Equal(2, run.Query<long>(Main, "SELECT COUNT(*) FROM BuildingBlockInfo b JOIN SubFlowInfo s ON s.Id = b.TemplateId").Single());
            Assert.Equal(1, run.Query<long>(Main, "SELECT COUNT(*) FROM ConnectedPropertyInfo").Single());
            Assert.Contains("admin", run.Query<string>(Main, "SELECT Value FROM LTextEntity"));
            // Matches exact text, so the spacing of the written JSON matters as much as the
            // version value.
            Assert.Contains("\"Version\": \"2.29\"", File.ReadAllText(Path.Combine(run.Assets, "Projects", "Demo", "Cases", "Smoke", "Old smoke.json")));
            Assert.Equal(2, run.Query<long>("CALVANIX.DB.RevisionHistory.sqlite", "SELECT COUNT(*) FROM FlowInfoRevision").Single());
            Assert.Contains("Migrated", run.Query<string>("CALVANIX.DB.Audit.sqlite", "SELECT Details FROM AuditLogItem"));
            Assert.Equal(new[] { "Logo", "Star" }, run.Query<string>(Main, "SELECT m.Title FROM InteractiveImageInfo i JOIN HierarchyItemMetadata m ON m.Id = i.Id ORDER BY m.Title"));
            Assert.Equal("Star", run.Query<string>(Main, "SELECT m.Title FROM ImageCollectionInfo c JOIN ImageCollectionNestingItem n ON n.CollectionId = c.Id "
                + "JOIN HierarchyItemMetadata m ON m.Id = n.MetadataId").Single());
            Assert.Equal(1, run.Query<long>("CALVANIX.DB.RevisionHistory.sqlite", "SELECT COUNT(*) FROM ImageCollectionItemRevision").Single());
            Assert.Equal("name,password\nadmin,admin\nguest,guest\n",
                System.Text.Encoding.UTF8.GetString(run.Query<byte[]>("CALVANIX.DB.Media.sqlite", "SELECT Raw FROM DataFileSource").Single()));
            // The Logo image's RawId keys its preview in the media database; the test expects the
            // stored preview to decode as a 126 by 126 bitmap.
            var logo = run.Query<Guid>(Main, "SELECT i.RawId FROM InteractiveImageInfo i JOIN HierarchyItemMetadata m ON m.Id = i.Id WHERE m.Title = 'Logo'").Single();
            using (var preview = new System.Drawing.Bitmap(new MemoryStream(run.Query<byte[]>("CALVANIX.DB.Media.sqlite", "SELECT Raw FROM PreviewImageSource WHERE Id = @logo", new { logo }).Single())))
                Assert.Equal(new System.Drawing.Size(126, 126), preview.Size);
        }

        [Fact]
        public async Task ImportOfAProjectEndsWhenItsSubFlowsReferenceEachOther()
        {
            // The Cycle project is built under Root but outside Assets, so the fixture's migration
            // never sees it, and Dispose removes it with Root.
            var project = Path.Combine(run.Root, "Cycle");
            Directory.CreateDirectory(Path.Combine(project, "CustomBuildingBlocks"));
            // Each of the two sub-flows holds a custom block of the other.
            var ids = new[] { "00000000-0000-4000-8000-0000000000c1", "00000000-0000-4000-8000-0000000000c2" };
            // For i = 0 the block gets id c1 and holds a custom block pointing at c2; for i = 1 it
            // is the other way round.
            for (var i = 0; i < 2; i++)
            {
                var block = JObject.Parse(File.ReadAllText(Path.Combine(run.Assets, "Projects", "Demo", "CustomBuildingBlocks", "Login Block.json")));
                // Id and TemplateId both take the chosen id, so the other block's TemplateId finds
                // it.
                block["Id"] = block["TemplateId"] = ids[i];
                // A fresh flowchart Id, so the two copies of the same template do not share one.
                block["Flowchart"]["Id"] = Guid.NewGuid();
                ((JArray)block["Flowchart"]["BuildingBlockMs"]).Add(new JObject
                {
                    ["$type"] = "PrineRo.Models.Models.BuildingBlocks.Module.CustomBuildingBlockM, PrineRo.Models",
                    ["Id"] = Guid.NewGuid(),
                    ["FlowProperties"] = new JArray(),
                    ["TemplateId"] = ids[1 - i]
                });
                File.WriteAllText(Path.Combine(project, "CustomBuildingBlocks", i + ".json"), block.ToString());
            }

            // Run on the thread pool so the test can give up. If the import never ends, WhenAny
            // returns the one-minute delay and Assert.Same fails, although the import keeps
            // running.
            var import = Task.Run(() => PrineRo2CalvanixDataMigrate.GetProjectAssetsFromZip(project, null, null));

            Assert.Same(import, await Task.WhenAny(import, Task.Delay(TimeSpan.FromMinutes(1))));
            // Despite the cycle, exactly two sub-flows are expected.
            Assert.Equal(2, (await import).OfType<PrineRo.Entities.CustomBlocks.SubFlowInfo>().Count());
        }

        [Fact]
        public void MigratesSharedEnvironmentsAndSkipsLocalOnes()
        {
            Assert.Equal(new[] { "Agent 01", "Grid" }, run.Query<string>(Main, "SELECT m.Title FROM EnvironmentInfo e JOIN EnvironmentHierarchyItemMetadata m ON m.Id = e.Id ORDER BY m.Title"));
            Assert.Equal("agent01.example.com", run.Query<string>(Main, "SELECT HostName FROM EnvironmentAgent").Single());
            Assert.Equal("grid.example.com", run.Query<string>(Main, "SELECT HostName FROM EnvironmentGrid").Single());
            // Both flows preview on the stored agent.
            Assert.Equal(new[] { "Agent 01", "Agent 01" }, run.Query<string>(Main, "SELECT m.Title FROM FlowInfo f JOIN EnvironmentHierarchyItemMetadata m ON m.Id = f.EnvironmentId"));
        }

        [Fact]
        public void MigratesSchedulesWithTheirFlowsEnvironmentsAndVariables()
        {
            // The inner select counts each schedule's flows. The Type filter keeps only metadata
            // rows of the schedule type.
            var schedules = run.Query<(string Title, long Flows)>(Main, "SELECT m.Title, (SELECT COUNT(*) FROM ScheduleFlow f WHERE f.AssetId = s.Id) FROM ScheduleInfo s "
                + "JOIN ScheduleHierarchyItemMetadata m ON m.Id = s.Id WHERE m.Type = @type ORDER BY m.Title", new { type = (int)EnumAssetHierarchyType.Schedule });
            // A schedule without cases runs its whole project.
            Assert.Equal(new[] { ("Nightly", 2L), ("Weekly", 1L) }, schedules);
            // Three environment links are expected across the migrated schedules.
            Assert.Equal(3, run.Query<long>(Main, "SELECT COUNT(*) FROM ScheduleEnvironment").Single());
            Assert.Equal(new[] { "retries", "user" }, run.Query<string>(Main, "SELECT Name FROM ScheduleVariable ORDER BY Name"));
        }

        [Fact]
        public void MigratesDashboardsWithWidgets()
        {
            // ParentId IS NOT NULL leaves out the root item, so only the migrated dashboard
            // remains.
            Assert.Equal("Main", run.Query<string>(Main, "SELECT m.Title FROM DashboardHierarchyItem d JOIN DashboardHierarchyItemMetadata m ON m.Id = d.MetadataId WHERE d.ParentId IS NOT NULL").Single());
            // Both values are read as raw stored numbers.
            var grid = run.Query<(long AggregationType, long NumberOfCases)>(Main, "SELECT AggregationType, NumberOfCases FROM Widget WHERE Title = 'Latest tests'").Single();
            Assert.Equal((2L, 3L), grid);
            Assert.Equal(2, run.Query<long>(Main, "SELECT COUNT(*) FROM WidgetFlowHierarchyFilter").Single());
        }

        [Fact]
        public void MigratesReportsWithFilters()
        {
            // GroupBy is stored as text, so it is compared with "1".
            Assert.Equal("1", run.Query<string>(Main, "SELECT GroupBy FROM ReportInfo").Single());
            Assert.Equal(12L, run.Query<long>(Main, "SELECT ResultStatus FROM ReportCommonFilter").Single());
            Assert.Equal(2, run.Query<long>(Main, "SELECT COUNT(*) FROM ReportFlowFilter").Single());
        }

        [Fact]
        public void MigratesVariablesOfEachType()
        {
            // One variable name per migrated variable type, sorted by name.
            Assert.Equal(new[] { "count", "enabled", "start", "timeout", "user" }, run.Query<string>(Main, "SELECT Name FROM PermanentVariable ORDER BY Name"));
            // Exactly one number entity is expected, holding 5.
            Assert.Equal(5d, run.Query<double>(Main, "SELECT Value FROM LNumberEntity").Single());
        }
    }
}

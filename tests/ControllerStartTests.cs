using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using Calvanix.Common.Constants;
using Calvanix.Common.Helpers;
using Dapper;
using NLog;
using NLog.Config;
using PrineRo.AutomationController;
using PrineRo.AutomationController.Global.Preferences;
using PrineRo.Base.DB;
using PrineRo.Common.Helpers;
using PrineRo.DB.SQLite;
using PrineRo.Entities;
using PrineRo.Models.Models.DesktopUI;
using PrineRo.Models.Models.FlowProperties.Keys;
using Xunit;

namespace PrineRo.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel. These classes share static state such
    /// as CommandRegistry.Instance and DBContainer.
    /// </summary>
    [Collection("DBContainer")]
    public class ControllerStartTests
    {
        [Fact]
        public void StartOnEmptyFolderCreatesEightDatabasesAtVersion19AndSecondStartChangesNothing()
        {
            var folder = NewFolder();
            Program.Start(new PreferencesData { AssetsFolder = folder });

            // The pattern matches CALVANIX.DB.sqlite as well as CALVANIX.DB.<name>.sqlite.
            var files = Directory.GetFiles(folder, "CALVANIX.DB*.sqlite");
            Assert.Equal(8, files.Length);
            Assert.All(files, file => Assert.Equal(new[] { "19" }, Query(file, "SELECT DBVersion FROM DBUpdate")));
            var tables = files.ToDictionary(file => file, file => Query(file, "SELECT name FROM sqlite_master WHERE type IN ('table', 'view')"));
            // Each entity's insert command must fit the created schema. From "INSERT INTO DBUpdate
            // ("DBVersion", "Date", "Comment", "Id") VALUES ...", the third word gives the table
            // DBUpdate and the first parentheses give its columns. Selecting those columns throws
            // if one is missing, and First throws if no database has the table.
            foreach (var type in typeof(BaseAsset).Assembly.GetTypes())
            {
                if (!CommandRegistry.Instance.TryGetCommand(type.Name, CommandType.Insert, out var insert))
                    continue;
                var table = insert.Split(' ')[2];
                var columns = insert.Substring(insert.IndexOf('(') + 1, insert.IndexOf(')') - insert.IndexOf('(') - 1);
                Query(tables.First(t => t.Value.Contains(table)).Key, $"SELECT {columns} FROM {table}");
            }

            // A second start must leave every table and row exactly as it was.
            var before = files.Select(Snapshot).ToList();
            Program.Start(new PreferencesData { AssetsFolder = folder });
            Assert.Equal(before, files.Select(Snapshot).ToList());
        }

        [Fact]
        public void StartOnOlderMainDatabaseRunsOnlyTheNewerWorkersAndRecords19()
        {
            var folder = NewFolder();
            var main = Path.Combine(folder, "CALVANIX.DB.sqlite");
            // The second strategy is the selected one; after the start it must sit at ListIndex 1
            // and be the element's SelectedStrategyId.
            var strategies = new List<DesktopStrategy> { new DesktopStrategy(), new DesktopStrategy { IsSelectedForExecute = true } };
            // Opening a missing file creates it. Version 16 means only the workers after 16 may
            // run on the main database.
            Query(main, @"CREATE TABLE DBUpdate (Id uniqueidentifier, DBVersion integer, Date text, Comment text);
INSERT INTO DBUpdate VALUES (@Id, 16, '2020-01-01 00:00:00', 'Updated from version 13');
CREATE TABLE ReportCommonFilter (Id uniqueidentifier, CustomRangeFrom datetimeoffset, CustomRangeTo datetimeoffset);
CREATE TABLE ScheduleInfo (Id uniqueidentifier, LastRunTime datetimeoffset);
INSERT INTO ScheduleInfo VALUES (@Id, '2019-11-12 12:31:00');
CREATE TABLE DesktopElementInfo (Id uniqueidentifier, IsDeleted boolean, DateCreation datetimeoffset, DateModify datetimeoffset, ClickPointX decimal,
    ClickPointY decimal, InspectedHight decimal, InspectedWidth decimal, HasImage boolean, RawId uniqueidentifier, DefaultMethod integer, StrategyListSource blob);
INSERT INTO DesktopElementInfo VALUES (@Id, 0, NULL, NULL, 1, 2, 3, 4, 0, @Id, 0, @Strategies);
CREATE TABLE WebElementInfo (Id uniqueidentifier, IsDeleted boolean, DateCreation datetimeoffset, DateModify datetimeoffset, Uri text, HasImage boolean,
    RawId uniqueidentifier, StrategyListSource blob);", new { Id = Guid.NewGuid(), Strategies = Encoding.Unicode.GetBytes(JsonHelper.Serialize(strategies)) });
            // A settings database marked older than its schema: its worker 18 fails, and the start prints why.
            var settings = Path.Combine(folder, "CALVANIX.DB.Settings.sqlite");
            // OcrEngineMode already exists, so adding it fails with a duplicate column. That
            // database stays at 17 while the others still go on.
            Query(settings, @"CREATE TABLE DBUpdate (Id uniqueidentifier, DBVersion integer, Date text, Comment text);
INSERT INTO DBUpdate VALUES (@Id, 17, '2020-01-01 00:00:00', 'Updated from version 15');
CREATE TABLE DefaultFlowSettings (Id uniqueidentifier, OcrEngineMode integer);", new { Id = Guid.NewGuid() });
            // A revision database before worker 9, with one database block in two revisions; only
            // the first has the Password input type.
            var revisions = Path.Combine(folder, "CALVANIX.DB.RevisionHistory.sqlite");
            // The same object also supplies @Text and @R2 to the final query.
            var block = new { Id = Guid.NewGuid(), Type = (int)BuildingBlockEnum.DBOpen, R1 = Guid.NewGuid(), R2 = Guid.NewGuid(), Input = Guid.NewGuid(), Text = Guid.NewGuid(),
                InputType = DictionaryFlowPropertyKeys.InputType.Key, Password = TextFlowPropertyKeys.Password.Key, TokenizedText = TokenizedTextFlowPropertyKeys.TokenizedText.Key,
                T1 = Guid.NewGuid(), T2 = Guid.NewGuid(), T3 = Guid.NewGuid(), T4 = Guid.NewGuid() };
            Query(revisions, @"CREATE TABLE DBUpdate (Id uniqueidentifier, DBVersion integer, Date text, Comment text);
INSERT INTO DBUpdate VALUES (@Id, 8, '2020-01-01 00:00:00', 'Updated from version 5');
CREATE TABLE BuildingBlockRevision (EntityId uniqueidentifier, Type integer);
INSERT INTO BuildingBlockRevision VALUES (@Id, @Type);
CREATE TABLE FlowPropertyRevision (ParentBuildingBlockId uniqueidentifier, RevisionHistoryId uniqueidentifier, ValueId uniqueidentifier, Key text);
INSERT INTO FlowPropertyRevision VALUES (@Id, @R1, @Input, @InputType), (@Id, @R1, @Text, @TokenizedText), (@Id, @R2, @Input, @InputType), (@Id, @R2, @Text, @TokenizedText);
CREATE TABLE LTextEntityRevision (Id uniqueidentifier, EntityId uniqueidentifier, RevisionHistoryId uniqueidentifier, Value text);
INSERT INTO LTextEntityRevision VALUES (@T1, @Input, @R1, @Password), (@T2, @Text, @R1, 'secret'), (@T3, @Input, @R2, 'Text'), (@T4, @Text, @R2, 'plain');
CREATE TABLE FlowInfoRevision (FlowchartId uniqueidentifier, Version integer, TimeStamp datetimeoffset);
CREATE TABLE SubFlowRevision (FlowchartId uniqueidentifier, Version integer, TimeStamp datetimeoffset);
CREATE TABLE FlowchartRevision (Id uniqueidentifier, EntityId uniqueidentifier, Version integer, TimeStamp datetimeoffset);
CREATE TABLE LDateRevision (Value datetimeoffset);
CREATE TABLE LDateTimeRevision (Value datetimeoffset);", block);

            // Mono swaps Console.Out when the console target sets its encoding, so the output is
            // taken once the start has set up its log.
            var console = Console.Out;
            var output = new StringWriter();
            EventHandler<LoggingConfigurationChangedEventArgs> capture = (sender, e) => Console.SetOut(output);
            LogManager.ConfigurationChanged += capture;
            try
            {
                Program.Start(new PreferencesData { AssetsFolder = folder });
            }
            finally
            {
                // Unsubscribe and restore the console even when the start throws, so later tests
                // log to the real console.
                LogManager.ConfigurationChanged -= capture;
                Console.SetOut(console);
            }

            Assert.Contains("duplicate column name: OcrEngineMode", output.ToString());
            Assert.Equal(new[] { "17" }, Query(settings, "SELECT DBVersion FROM DBUpdate"));

            Assert.Equal(new[] { "19|Updated from version 17" }, Query(main, "SELECT DBVersion, Comment FROM DBUpdate"));
            // The plain text time is rewritten as a round-trip value with a +00:00 offset.
            Assert.Equal(new[] { "2019-11-12T12:31:00.0000000+00:00" }, Query(main, "SELECT LastRunTime FROM ScheduleInfo"));
            Assert.Equal(new[] { "0", "1" }, Query(main, "SELECT ListIndex FROM DesktopStrategyHolder ORDER BY ListIndex"));
            Assert.Equal(new[] { "1" }, Query(main, "SELECT ListIndex FROM DesktopElementInfo JOIN DesktopStrategyHolder ON DesktopStrategyHolder.Id = SelectedStrategyId"));
            // After the start this table must not exist.
            Assert.Empty(Query(main, "SELECT name FROM sqlite_master WHERE name = 'EnvironmentGridlastic'"));
            // Ordering by "RevisionHistoryId = @R2" puts the R1 row (false, 0) first. Only R1's
            // input type is Password, so only its text is encrypted; R2's stays plain.
            Assert.Equal(new[] { CryptoUnicode.Encrypt("secret"), "plain" }, Query(revisions, "SELECT Value FROM LTextEntityRevision WHERE EntityId = @Text ORDER BY RevisionHistoryId = @R2", block));
        }

        private static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "controller-start-" + Guid.NewGuid())).FullName;
        }

        private static string Snapshot(string file)
        {
            // Tables are sorted by name and rows by Id, so storage order does not matter. Every
            // table must have an Id column, or this query throws.
            return string.Join(";", Query(file, "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name")
                .Select(table => table + ":" + string.Join(",", Query(file, $"SELECT * FROM \"{table}\" ORDER BY Id"))));
        }

        private static List<string> Query(string file, string sql, object parameters = null)
        {
            // BinaryGUID=False keeps GUIDs as text, so GUID parameters compare with the stored
            // values. Each row's values are joined with "|", e.g. "19|Updated from version 17".
            using (var connection = new SQLiteConnection($"Data Source={file}; BinaryGUID=False;"))
                return connection.Query(sql, parameters).Select(row => string.Join("|", ((IDictionary<string, object>)row).Values)).ToList();
        }
    }
}

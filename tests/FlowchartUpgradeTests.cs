/*
 * Tests the flowchart upgrade tool against a stored old case file. Each test copies the file into
 * a temporary folder, editing the parsed JSON first where the test needs to, and runs Upgrade on
 * that copy in place. It then reads the file back to check its version, its properties, or that
 * the text is unchanged. xUnit builds a new instance for every test, so each test gets its own
 * folder, and Dispose deletes it afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using PrineRo.AutomationStudio.Common.UpgradeTools;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Versioning;
using Xunit;

namespace PrineRo.Tests
{
    public class FlowchartUpgradeTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance, in "N" form (no dashes), keeps tests from sharing files; only
        /// CopyCase creates the folder on disk.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        /// <summary>
        /// CallerFilePath makes the language pass this source file's path, so the data is found
        /// beside the test sources rather than the build output.
        /// </summary>
        private static string DataFile([CallerFilePath] string source = null)
        {
            return Path.Combine(Path.GetDirectoryName(source), "Data", "FlowchartUpgrade", "OldCase.json");
        }

        /// <summary>
        /// Each call rewrites the same case.json. The written text is root.ToString(), which is
        /// indented JSON, so it can differ from the data file even when nothing is changed.
        /// </summary>
        private string CopyCase(Action<JObject> change = null)
        {
            Directory.CreateDirectory(folder);
            var root = JObject.Parse(File.ReadAllText(DataFile()));
            // With no change the case is written as stored.
            change?.Invoke(root);
            var file = Path.Combine(folder, "case.json");
            File.WriteAllText(file, root.ToString());
            return file;
        }

        /// <summary>
        /// Deletes recursively, and only if a test created the folder.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void UpgradeOfAnOldCaseRunsTheNewerWorkersAndWritesTheCurrentVersion()
        {
            var file = CopyCase();

            // The same path is both the input and the output of the upgrade.
            new FlowchartUpgradeTool().Upgrade<FlowchartM>(file);

            var flowchart = JObject.Parse(File.ReadAllText(file))["Flowchart"];
            Assert.Equal(FlowchartVersion.CurrentString, (string)flowchart["Version"]);
            // FlowProperties of the first building block, checked by index and by key order below.
            var properties = (JArray)flowchart["BuildingBlockMs"][0]["FlowProperties"];
            // 2.02: hotkey names become keyboard keys; unknown names stay as they are.
            Assert.Equal("%%PC_LEFTCTRL+PC_A%% and %%Nokey%%", (string)properties[1]["EditorValue"]["Value"]);
            // 2.09: the type-as-keys check box goes right before the wait-no-movement block.
            Assert.Equal(new[] { "Header", "TokenizedText", "CheckBox", "NoMovement" }, properties.Select(p => (string)p["Key"]));
        }

        [Fact]
        public void UpgradeOfACaseWithoutItsOwnVersionRunsTheWorkersDespiteANestedVersion()
        {
            var file = CopyCase(root =>
            {
                // Removing the value's parent JProperty drops the Version key itself. The nested
                // Flowchart added next carries the current version, to show that the tool does not
                // take the case's version from there.
                root["Flowchart"]["Version"].Parent.Remove();
                root["Flowchart"]["BuildingBlockMs"][0]["Flowchart"] = new JObject { ["Version"] = FlowchartVersion.CurrentString };
                // A digit key name, so the 2.02 step's digit mapping is exercised.
                root["Flowchart"]["BuildingBlockMs"][0]["FlowProperties"][1]["EditorValue"]["Value"] = "%%LeftCtrl+1%%";
            });

            new FlowchartUpgradeTool().Upgrade<FlowchartM>(file);

            var flowchart = JObject.Parse(File.ReadAllText(file))["Flowchart"];
            Assert.Equal(FlowchartVersion.CurrentString, (string)flowchart["Version"]);
            // 2.02: a digit names its digit key.
            Assert.Equal("%%PC_LEFTCTRL+PC_D1%%", (string)flowchart["BuildingBlockMs"][0]["FlowProperties"][1]["EditorValue"]["Value"]);
        }

        [Fact]
        public void UpgradeKeepsTheTextOfANavigateBlockThatAlreadyHasItsNavigationMode()
        {
            // Shared type-name prefix for the two flow properties below.
            const string properties = "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.";
            // The added block uses Json.NET reference metadata: its $id "100" is what each
            // property's ParentBuildingBlock $ref points back to.
            var file = CopyCase(root =>
            {
                // Starting at 2.10 means the 2.11 step still runs on the added block.
                root["Flowchart"]["Version"] = "2.10";
                ((JArray)root["Flowchart"]["BuildingBlockMs"]).Add(new JObject
                {
                    ["$id"] = "100",
                    ["$type"] = "PrineRo.Models.Models.BuildingBlocks.Web.NavigateWebBuildingBlockModel, PrineRo.Models",
                    ["FlowProperties"] = new JArray
                    {
                        new JObject { ["$type"] = properties + "DictionaryContentBlockFlowProperty, PrineRo.Models", ["DictionaryKey"] = "NavigationMode", ["Key"] = "WebNavigationTypeBlock", ["FlowProperties"] = new JArray(), ["ParentBuildingBlock"] = new JObject { ["$ref"] = "100" } },
                        new JObject { ["$type"] = properties + "TypeTextBlockFlowProperty, PrineRo.Models", ["Key"] = "Url", ["ParentBuildingBlock"] = new JObject { ["$ref"] = "100" } }
                    }
                });
            });

            new FlowchartUpgradeTool().Upgrade<FlowchartM>(file);

            var flowchart = JObject.Parse(File.ReadAllText(file))["Flowchart"];
            Assert.Equal(FlowchartVersion.CurrentString, (string)flowchart["Version"]);
            // 2.11: the block holds its NavigationMode already, so its text stays where it is.
            Assert.Equal(new[] { "WebNavigationTypeBlock", "Url" }, flowchart["BuildingBlockMs"][1]["FlowProperties"].Select(p => (string)p["Key"]));
        }

        [Fact]
        public void UpgradeOfACaseAtTheCurrentVersionLeavesTheFileUntouched()
        {
            // The text is read after CopyCase's own write, so the assertion demands an exact
            // textual match with that write.
            var file = CopyCase(root => root["Flowchart"]["Version"] = FlowchartVersion.CurrentString);
            var before = File.ReadAllText(file);

            new FlowchartUpgradeTool().Upgrade<FlowchartM>(file);

            Assert.Equal(before, File.ReadAllText(file));
        }

        [Fact]
        public void UpgradedFlowchartFailingValidationIsNotSaved()
        {
            // An unknown block type; the test expects nothing to be written back, so the text
            // stays identical.
            var file = CopyCase(root => root["Flowchart"]["BuildingBlockMs"][0]["$type"] = "PrineRo.Models.Models.BuildingBlocks.Unknown, PrineRo.Models");
            var before = File.ReadAllText(file);

            new FlowchartUpgradeTool().Upgrade<FlowchartM>(file);

            Assert.Equal(before, File.ReadAllText(file));
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Text;
using PrineRo.Common.Helpers;
using Xunit;

namespace PrineRo.Tests
{
    public class CommonTests
    {
        public abstract class Shape
        {
            public string Name { get; set; }
        }

        public class Circle : Shape
        {
            public double Radius { get; set; }
        }

        public class Drawing
        {
            public Shape Main { get; set; }
            public Shape Copy { get; set; }
        }

        [Fact]
        public void NameHelper_NumbersNameUntilUnique_IgnoringCaseForTitles()
        {
            var taken = new[] { "Flow", "Flow 1" };
            Assert.Equal("Flow 2", NameHelper.GetOriginalName(taken.Contains, "Flow"));
            Assert.Equal("Other", NameHelper.GetOriginalName(taken.Contains, "Other"));

            var titles = new[] { "flow", "FLOW - Copy 1" };
            Assert.Equal("Flow - Copy 2", NameHelper.GetOriginalTitle(titles, "Flow", NameHelper.CopySuffix));
        }

        [Fact]
        public void DiskHelper_Write_CreatesFolder_ReplacesFile_KeepsOldCopyWhenWriteFails()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var file = Path.Combine(folder, "sub", "case.json");
            try
            {
                DiskHelper.Write("first", file);
                DiskHelper.Write("second", file);
                Assert.Equal("second", File.ReadAllText(file));
                Assert.False(File.Exists(file + ".old"));

                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Assert.ThrowsAny<IOException>(() => DiskHelper.Write("third", file));
                }
                Assert.Equal("second", File.ReadAllText(file + ".old"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void JsonHelper_RoundTripsDerivedTypesAndReferences_ByTypeName()
        {
            var circle = new Circle { Name = "c", Radius = 2.5 };
            var json = JsonHelper.Serialize(new Drawing { Main = circle, Copy = circle });

            Assert.Contains($"\"$type\": \"{typeof(Circle).FullName}, {typeof(Circle).Assembly.GetName().Name}\"", json);
            var drawing = JsonHelper.Deserialize<Drawing>(json);
            Assert.Equal(2.5, Assert.IsType<Circle>(drawing.Main).Radius);
            Assert.Same(drawing.Main, drawing.Copy);

            // Stored blobs are UTF-16 with a byte order mark (as the migration writes them).
            var blob = Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(json)).ToArray();
            Assert.Equal("c", JsonHelper.Deserialize<Drawing>(blob).Main.Name);
            Assert.Null(JsonHelper.DeserializeOrDefault<Drawing>(Encoding.Unicode.GetBytes("{ broken")));
        }
    }
}

using System;
using System.IO;
using System.Linq;
using PrineRo.Common.Helpers;
using Xunit;

namespace PrineRo.Tests
{
    public class CommonTests
    {
        [Fact]
        public void NameHelperNumbersTheNameUntilItIsFree()
        {
            var taken = new[] { "Flow", "Flow 1" };
            // "Flow" and "Flow 1" are taken, so numbering goes on to "Flow 2"; a free name comes
            // back unchanged.
            Assert.Equal("Flow 2", NameHelper.GetOriginalName(taken.Contains, "Flow"));
            Assert.Equal("Other", NameHelper.GetOriginalName(taken.Contains, "Other"));
        }

        [Fact]
        public void DiskHelperWriteCreatesTheFolderReplacesTheFileAndKeepsTheOldCopyWhenWriteFails()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The "sub" folder does not exist yet, so the first Write has to create it.
            var file = Path.Combine(folder, "sub", "case.json");
            try
            {
                DiskHelper.Write("first", file);
                DiskHelper.Write("second", file);
                Assert.Equal("second", File.ReadAllText(file));
                // After a successful replace no .old copy is left behind.
                Assert.False(File.Exists(file + ".old"));

                // This handle only allows other readers, so opening the file for writing is
                // refused and the third write must fail.
                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Assert.ThrowsAny<IOException>(() => DiskHelper.Write("third", file));
                }
                // After the failed write, the previous contents remain in the .old copy.
                Assert.Equal("second", File.ReadAllText(file + ".old"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}

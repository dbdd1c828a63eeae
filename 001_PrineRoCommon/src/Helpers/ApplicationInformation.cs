using System;
using System.IO;
using System.Reflection;

namespace PrineRo.Common.Helpers
{
    public static class ApplicationInformation
    {
        public static readonly DateTime CompileDate;
        public static readonly Assembly EntryAssembly;
        public static readonly Version Version;

        static ApplicationInformation()
        {
            // The static constructor fails when there is no entry assembly, which makes every
            // member of this type unusable.
            EntryAssembly = Assembly.GetEntryAssembly();
            Version = EntryAssembly.GetName().Version;
            CompileDate = RetrieveLinkerTimestamp(EntryAssembly.Location);
        }

        /// <summary>
        /// Reads the linker timestamp from the PE header. The 32-bit value at byte 60 points to the
        /// PE header, and the timestamp sits 8 bytes past that point.
        /// </summary>
        private static DateTime RetrieveLinkerTimestamp(string filePath)
        {
            const int c_PeHeaderOffset = 60;
            const int c_LinkerTimestampOffset = 8;
            byte[] header = new byte[2048];
            FileStream stream = null;
            try
            {
                stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                // Only 2048 bytes are read, so the header must lie within them.
                stream.Read(header, 0, 2048);
            }
            finally
            {
                if (stream != null) stream.Close();
            }
            int offset = BitConverter.ToInt32(header, c_PeHeaderOffset);
            // The timestamp counts seconds since 1970-01-01 UTC.
            var compileDate = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(BitConverter.ToInt32(header, offset + c_LinkerTimestampOffset));
            return compileDate.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(compileDate).Hours);
        }
    }
}

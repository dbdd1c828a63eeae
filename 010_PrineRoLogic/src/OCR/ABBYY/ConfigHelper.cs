using System;

namespace PrineRo.Logic.OCR.ABBYY
{
    internal class ConfigHelper
    {
        #region Static Members

        private static readonly string Version = "11";
        internal const string DEVELOPER_SN = "<DEVELOPER_SERIAL_NUMBER>";
        /// <summary>
        /// The path always points into Bin64, even when the x86 Program Files folder is used below.
        /// </summary>
        private static readonly string DllPathChunk = $@"ABBYY SDK\{Version}\FineReader Engine\Bin64\FREngine.dll";

        private static string ProgramFiles { 
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles); } 
        }

        private static string ProgramFilesX86 
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86); } 
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Pointer size is 8 bytes only in a 64-bit process.
        /// </summary>
        private static bool Is64BitConfiguration => IntPtr.Size == 8;

        /// <summary>
        /// A 32-bit process on 64-bit Windows gets the x86 Program Files folder, so the choice
        /// follows the process, not the OS.
        /// </summary>
        internal static string EngineNativeDll
        {
            get
            {
                if (Is64BitConfiguration)
                {
                    return $@"{ProgramFiles}\{DllPathChunk}";
                }

                return $@"{ProgramFilesX86}\{DllPathChunk}";
            }
        }

        #endregion
    }
}

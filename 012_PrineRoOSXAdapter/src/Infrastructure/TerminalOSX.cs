using System;

using PrineRo.Logic.Actions;

namespace PrineRo.OSX.Adapter.Infrastructure
{
    internal sealed class TerminalOSX : BaseTerminal
    {
        private const string homeFolderPathSymbol = "~";

        /// <summary>
        /// Commands run through bash.
        /// </summary>
        public override string GetTerminalFileName()
        {
            return "/bin/bash";
        }

        public override string ParseExecutionArgumets(string arguments)
        {
            // Wraps the whole command in double quotes for -c; quotes inside arguments are
            // escaped, as are backslashes.
            return "-c \"" + arguments?.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        protected override string PrepareWorkingFolder(string workingFolder)
        {
            // Expands a leading "~" to the home folder, e.g. "~/work" becomes home path + "/work".
            if (!string.IsNullOrWhiteSpace(workingFolder) && workingFolder.StartsWith(homeFolderPathSymbol))
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal)
                       + workingFolder.Substring(homeFolderPathSymbol.Length);
            }

            return workingFolder;
        }
    }
}

using System.Collections.Generic;

namespace PrineRo.Models.Dictionaries
{
    /// <summary>
    /// Maps exit codes of a command-line step to the messages shown to the user.
    /// </summary>
    public static class CommandLineBlockExitCodes
    {
        public static readonly Dictionary<int, string> Messages = new Dictionary<int, string>()
        {
            {(int) Codes.Complete, ""},
            {(int) Codes.Abort, "The command did not finish running within timeout and has been terminated." },
            {(int) Codes.IncorrectUserCredentials, "The user name or password is incorrect." },
            {(int) Codes.EmptyWorkingFolder, "The working folder does not exist." },
        };

        /// <summary>
        /// Returns null for any code not listed; code 0 maps to an empty string.
        /// </summary>
        public static string GetMessage(int code)
        {
            string message;

            Messages.TryGetValue(code, out message);

            return message;
        }

        /// <summary>
        /// A null code yields an empty string, and a fractional value is truncated toward zero
        /// before lookup.
        /// </summary>
        public static string GetMessage(double? code)
        {
            var message = string.Empty;

            if (code != null)
            {
                return GetMessage((int)code);
            }

            return message;
        }

        public enum Codes
        {
            Complete = 0,
            Abort = -1,
            IncorrectUserCredentials = -2147467259,
            EmptyWorkingFolder = -2147024893,
        }
    }

}

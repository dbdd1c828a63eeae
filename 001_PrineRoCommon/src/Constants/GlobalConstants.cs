using System;

namespace PrineRo.Common.Constants
{
    public static class GlobalConstants
    {
        /// <summary>
        /// StringExtensions keeps a prebuilt regex for "%%" and uses it only when the wrap equals
        /// this value.
        /// </summary>
        public const string TOKEN_WRAP = "%%";
        public const string KEY_STROKE_DELIMETER = "+";
        public const string VARIABLE_TOKEN_WRAP = "##";
        public const string UNDELETABLE_TOKEN_WRAP = "@@";
        public const string WILDCARD_TOKEN_WRAP = "&&";

        /// <summary>
        /// Id of the root folder of every asset tree; the root has no parent.
        /// </summary>
        public static readonly Guid RootFolderId = new Guid("00000000-0000-0000-0000-000000000001");

        /// <summary>
        /// Password hash stored for an agent without a password: the hash of the empty text.
        /// </summary>
        public static readonly Guid AgentUnsafePasswordHash = Calvanix.Common.Helpers.Crypto.GetHashCode(string.Empty);

        public static readonly string ActivationRegistryKey = @"SOFTWARE\PRINERO\Activation";

        public const string INNER_WRAP_SYMBOL = "ad21034a-061e-4559-a4c0-df1e04874bd3";

        public const int CONNECTION_TIMEOUT_MILLISECONDS = 10000;

        public const int REPOSITORY_UPDATE_TIME_SECONDS = 30;

        public static readonly int PixelSize = 4;
    }
}

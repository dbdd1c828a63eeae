using System.Collections.Generic;

namespace PrineRo.Logic.OCR.ABBYY
{
    internal class AbbyyErrorsDictionary
    {
        #region Static Members

        private static readonly string NotLicensedMessage = "This copy of ABBYY FineReader Engine is not registered.";
        private static readonly string NotSupportedOfLicenseMessage = 
            "Some property or method is not available under the current license.";
        private static readonly string NotEnoughMemoryMessage = "There was not enough memory to perform the operation.";
        private static readonly string UnexpectedInternalError = "Unexpected internal error.";

        /// <summary>
        /// These are the standard COM HRESULT values, written as signed ints because
        /// Exception.HResult is an int.
        /// </summary>
        private static readonly int CLASS_E_NOTLICENSED = -2147221230;
        private static readonly int CO_E_NOT_SUPPORTED = -2147467231;
        private static readonly int E_OUTOFMEMORY = -2147024882;
        private static readonly int E_UNEXPECTED = -2147418113;

        #endregion

        #region Internal Properties

        private static Dictionary<int, string> Dictionary { get; } = new Dictionary<int, string>
            {
                {CLASS_E_NOTLICENSED, NotLicensedMessage},
                {CO_E_NOT_SUPPORTED, NotSupportedOfLicenseMessage},
                {E_OUTOFMEMORY, NotEnoughMemoryMessage},
                {E_UNEXPECTED, UnexpectedInternalError},
            };

        #endregion

        #region Internal Methods

        /// <summary>
        /// Returns an empty string for any code not in the table, so callers must treat empty as
        /// "no known message".
        /// </summary>
        public static string TryGetMessage(int exHResult)
        {
            return Dictionary.TryGetValue(exHResult, out var message) ? message : string.Empty;
        }

        /// <summary>
        /// Only the two license codes are looked up; any other code falls back to the
        /// not-registered message rather than throwing a missing-key error.
        /// </summary>
        public static string GetLicenseMessage(int exHResult)
        {
            return IsLicenseErrorCode(exHResult) ? Dictionary[exHResult] : NotLicensedMessage;
        }

        /// <summary>
        /// Both the unregistered-copy code and the not-available-under-license code count as
        /// license problems.
        /// </summary>
        public static bool IsLicenseErrorCode(int exHResult)
        {
            return exHResult == CLASS_E_NOTLICENSED || exHResult == CO_E_NOT_SUPPORTED;
        }

        #endregion
    }
}

using System.Collections.Generic;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Dictionaries.Library
{
    public class UploadSourceDictionary
    {
        public const string DataFile = "DataFile";

        public const string LocalPath = "LocalPath";

        /// <summary>
        /// Maps each key constant above to its text label. The key, not the label, identifies the
        /// choice.
        /// </summary>
        public static readonly LDictionary Dictionary = new LDictionary(
            new Dictionary<string, LSignal>(5) {
                { DataFile, new LText("Data file") },
                { LocalPath, new LText("Local path") },
            }
        );
    }
}

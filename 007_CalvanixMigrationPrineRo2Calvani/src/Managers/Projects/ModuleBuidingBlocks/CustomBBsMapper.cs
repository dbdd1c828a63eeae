using System.Collections.Generic;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.ModuleBuidingBlocks
{
    /// <summary>
    /// Word substitutions applied to custom block titles during import.
    /// </summary>
    internal static class CustomBBsMapper
    {
        /// <summary>
        /// Longer phrases come before their shorter forms, so the order suits a replacer that walks
        /// entries in sequence; the shared dictionary is public and mutable, and any change affects
        /// every later import.
        /// </summary>
        public static Dictionary<string, string> ReplaceWords = new Dictionary<string, string>
        {
            { "CustomBuildingBlocks", "Sub-flows" },
            { "Custom Building Block", "Sub-flow" },
            { "custom building block", "sub-flow" },
            { "Custom Block", "Sub-flow" },
            { "custom block", "sub-flow" },
        };
    }
}

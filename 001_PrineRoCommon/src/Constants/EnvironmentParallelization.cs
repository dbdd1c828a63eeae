using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace PrineRo.Common.Constants
{
    /// <summary>
    /// RunAllCases = 0 is the default. Description holds the display text.
    /// </summary>
    public enum EnvironmentParallelization
    {
        [Description("Run All Cases")]
        RunAllCases,
        [Description("Run Cases Once")]
        RunCasesOnce
    }
}

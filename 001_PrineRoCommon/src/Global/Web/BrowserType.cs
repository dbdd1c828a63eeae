using System.ComponentModel;
using PrineRo.Common.Components;

namespace PrineRo.Common.Global.Web
{
    /// <summary>
    /// The byte base type limits the enum to 256 values; members without a Description presumably
    /// fall back to the member name.
    /// </summary>
    public enum BrowserType : byte
    {
        /// <summary>
        /// NotDefined is the default value 0 and is marked as neither available nor capturable.
        /// </summary>
        [Description("Not defined")]
        [IsAvailable(false)]
        [IsCaptureAvailable(false)]
        [BrowserNameCapability("")]
        NotDefined,

        [ProcessName("chrome")]
        [BrowserNameCapability("chrome")]
        Chrome,

        [ProcessName("firefox")]
        [BrowserNameCapability("firefox")]
        Firefox,

        /// <summary>
        /// The process name differs from the capability name, so the two attributes cannot be
        /// swapped for each other.
        /// </summary>
        [Description("Microsoft Edge")]
        [ProcessName("MicrosoftEdgeCP")]
        [BrowserNameCapability("MicrosoftEdge")]
        Edge,

        [Description("Internet Explorer")]
        [ProcessName("iexplore")]
        [BrowserNameCapability("internet explorer")]
        InternetExplorer,

        [ProcessName("opera")]
        [IsCaptureAvailable(false)]
        [IsAvailable(false)]
        [BrowserNameCapability("opera")]
        Opera,

        [ProcessName("safari")]
        [IsCaptureAvailable(false)]
        [IsAvailable(false)]
        [BrowserNameCapability("safari")]
        Safari,

        /// <summary>
        /// The mobile entries have no ProcessName or BrowserNameCapability, so code reading those
        /// attributes must allow for them being absent.
        /// </summary>
        [IsAvailable(false)]
        [IsCaptureAvailable(false)]
        Android,

        [IsAvailable(false)]
        [IsCaptureAvailable(false)]
        iPhone,

        [IsAvailable(false)]
        [IsCaptureAvailable(false)]
        iPad,
        [ProcessName("chrome")]
        [BrowserNameCapability("chrome")]
        GoogleChrome = Chrome,
        [Description("Microsoft Edge")]
        [ProcessName("MicrosoftEdgeCP")]
        [BrowserNameCapability("MicrosoftEdge")]
        MicrosoftEdge = Edge
    }
}

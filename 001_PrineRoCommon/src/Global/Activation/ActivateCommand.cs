#pragma warning disable 1591
namespace PrineRo.Common.Global.Activation
{
    /// <summary>
    /// Activation request data. ExpirationDate is a long that may be null.
    /// </summary>
    public sealed class ActivateCommand
    {
        public long? ExpirationDate { get; set; }

        public int Magic { get; set; }       
    }
}

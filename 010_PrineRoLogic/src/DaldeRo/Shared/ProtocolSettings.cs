namespace PrineRo.Logic.DaldeRo.Shared
{
    public static class ProtocolSettings
    {
        /// <summary>
        /// How long a display stays marked.
        /// </summary>
        public const int MarkDisplayTimeMs = 3000;
    }
}

namespace PrineRo.Common.Constants
{
    // Do NOT change, needed for backwards compatability 
    public enum WebProxyType : byte
    {
        /// <summary>
        /// Stored as a byte, NoProxy = 0 to Manual = 3. Reordering changes how saved settings are
        /// read back.
        /// </summary>
        NoProxy,
        AutoDetect,
        ProxyAutoConfigure,
        Manual,
        None = NoProxy,
        Auto = AutoDetect,
        System = ProxyAutoConfigure
    }   
}

namespace PrineRo.Common.Global
{
    /// <summary>
    /// Numbers are explicit, so stored values stay stable; NotSupported is -1, outside the Windows
    /// range.
    /// </summary>
    public enum SystemType
    {
        NotSupported = -1,
        Windows7 = 1,
        WindowsServer2008R2 = 2,
        Windows8 = 3,
        Windows8_1 = 4,
        WindowsServer2012 = 5,
        WindowsServer2012R2 = 6,
        Windows10 = 7,
        WindowsServer2016 = 8,
        OSX = 1000
    }
}

// Stand-in for macOS: the error codes of the native agent library (ltagent); only the code the
// stand-in InteropHelper reports.
internal static class ltagent
{
    public enum lt_error
    {
        LT_DISPLAY_NOT_FOUND = 1
    }
}

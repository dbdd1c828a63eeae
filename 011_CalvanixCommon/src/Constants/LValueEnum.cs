namespace Calvanix.Common.Constants
{
    /// <summary>
    /// Kind of a stored flow property value; older names stand as aliases.
    /// </summary>
    public enum LValueEnum
    {
        None = 0,
        Boolean,
        Number,
        Date,
        DateTime,
        Time,
        Text,
        Position,
        Area,
        File,
        Image,
        DesktopElement,
        WebElement,
        CodeCSharp,
        ImageCollection,
        Signal,
        Unknown = None,
        LDesktopElement = DesktopElement,
        Element = WebElement,
        CodeCSharpEntity = CodeCSharp
    }
}

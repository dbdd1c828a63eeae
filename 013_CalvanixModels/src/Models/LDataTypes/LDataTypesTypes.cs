using System.Windows;

namespace Calvanix.Models.Models.LDataTypes
{
    public class LArea { }
    public class LBoolean { }
    public class LCodeCSharp { }
    public class LDate { }
    public class LDateTime { }
    public class LDesktopElement { }
    public class LDesktopUIInspector { }
    public class LDictionary { }
    public class LFile { }
    public class LImage { }
    public class LImageCollection { }
    public class LList { }
    public class LNumber { }
    public class LPosition
    {
        /// <summary>
        /// Point comes from System.Windows and defaults to (0, 0).
        /// </summary>
        public Point Value { get; set; }
    }
    public class LSignal { }
    public class LText { }
    public class LTime { }
    public class LType { }
    public class LWebElement { }
    public class LWebInspector { }
}

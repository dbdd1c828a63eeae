namespace Calvanix.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class AppNameTextBlockFlowProperty { }
    public class AppNameTextFlowProperty { }
    public class AreaFlowProperty { }
    public class BooleanFlowProperty { }
    public class CodeCSharpFlowProperty { }
    public class DataFileFlowProperty { }
    public class DatabaseConnectionFlowProperty { }
    public class DateFlowProperty { }
    public class DateTimeFlowProperty { }
    public class DesktopElementFlowProperty { }
    public class DictionaryFlowProperty { }
    public class FilterableDictionaryFlowProperty { }
    public class FolderTextBlockFlowProperty { }
    public class FolderTextFlowProperty { }
    public class GroupedDictionaryFlowProperty { }
    public class ImageFlowProperty { }
    public class NumberFlowProperty { }
    public class NumberResultFlowProperty { }
    public class PositionFlowProperty { }
    public class SignalFlowProperty { }
    public class TabularRangeFlowProperty { }
    public class TextFlowProperty { }
    public class TextResultFlowProperty { }
    public class TimeFlowProperty { }
    public class TokenizedCharFlowProperty { }
    public class TokenizedTextFlowProperty { }
    public class WebElementFlowProperty { }
}

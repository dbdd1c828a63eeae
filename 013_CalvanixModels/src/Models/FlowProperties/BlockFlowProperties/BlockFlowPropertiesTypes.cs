namespace Calvanix.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class AreaBlockFlowProperty { }
    public class BaseTypeTextBlockFlowProperty { }
    public class BooleanBlockFlowProperty { }
    public class BooleanNumberBlockFlowProperty { }
    public class BooleanSignalBlockFlowProperty { }
    public class BooleanTypeTextBlockFlowProperty { }
    public class ColumnsBlockFlowProperty { }
    public class DataFileSourceBlockFlowProperty { }
    public class DatabaseBlockFlowProperty { }
    public class DateBlockFlowProperty { }
    public class DateTimeBlockFlowProperty { }
    public class DesktopElementBlockFlowProperty { }
    public class DesktopElementExecutePattenBlockFlowProperty { }
    public class DictionaryContentBlockFlowProperty { }
    public class FieldsBlockFlowProperty { }
    public class FilterableDictionaryContentBlockFlowProperty { }
    public class HttpResponseBlockFlowProperty { }
    public class ImageColorPrecisionBlockFlowProperty { }
    public class ImagePixelsPrecisionBlockFlowProperty { }
    public class ImagePrecisionBlockFlowProperty { }
    public class ImageScalePrecisionBlockFlowProperty { }
    public class PositionBlockFlowProperty { }
    public class ReadRowFromDatabaseBlockFlowProperty { }
    public class ReadTabularColumnsBlockFlowProperty { }
    public class SwitchBlockFlowProperty { }
    public class TimeBlockFlowProperty { }
    public class TypeTextBlockFlowProperty { }
    public class UseDesktopWindowMethodBlockFlowProperty { }
    public class UseDesktopWindowMethodsBlockFlowProperty { }
    public class UseUIWindowDictionaryContentBlockFlowProperty { }
    public class WebElementBlockFlowProperty { }
}

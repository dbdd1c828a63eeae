namespace Calvanix.Models.Models.BuildingBlocks.Web
{
    /// <summary>
    /// These types declare no members; each instance carries only its type.
    /// </summary>
    public class ClearWebCookieBuildingBlockModel { }
    public class ClickWebElementBuildingBlockModel { }
    public class ClickWebPositionBuildingBlockModel { }
    public class CloseWebBrowserBuildingBlockModel { }
    public class DragWebElementBuildingBlockModel { }
    public class FindWebElementBuildingBlockModel { }
    public class GetWebBrowserDetailsBuildingBlockModel { }
    public class GetWebCookieBuildingBlockModel { }
    public class GetWebDropDownBuildingBlockModel { }
    public class GetWebElementAttributeBuildingBlockModel { }
    public class GetWebNumberBuildingBlockModel { }
    public class GetWebTextBuildingBlockModel { }
    public class HandleWebAlertBuildingBlockModel { }
    public class HoverWebElementBuildingBlockModel { }
    public class HoverWebPositionBuildingBlockModel { }
    public class LogWebScreenshotBuildingBlockModel { }
    public class NavigateWebBuildingBlockModel { }
    public class RunWebJavascriptBuildingBlockModel { }
    public class SetWebCookieBuildingBlockModel { }
    public class SetWebDropDownBuildingBlockModel { }
    public class StartWebBrowserBuildingBlockModel { }
    public class TypeWebTextBuildingBlockModel { }
    public class UseBrowserWindowBuildingBlockModel { }
    public class WebUploadBuildingBlockModel { }
}

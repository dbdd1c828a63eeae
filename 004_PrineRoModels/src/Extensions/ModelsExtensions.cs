using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Common.Global.Preferences;
using PrineRo.Entities.Enums;
using PrineRo.Entities.Settings;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.BuildingBlocks.Code;
using PrineRo.Models.Models.BuildingBlocks.DataDriven;
using PrineRo.Models.Models.BuildingBlocks.Debugging;
using PrineRo.Models.Models.BuildingBlocks.DesktopUIElements;
using PrineRo.Models.Models.BuildingBlocks.Find;
using PrineRo.Models.Models.BuildingBlocks.Generators;
using PrineRo.Models.Models.BuildingBlocks.Keyboard;
using PrineRo.Models.Models.BuildingBlocks.Logic;
using PrineRo.Models.Models.BuildingBlocks.Miscellaneous;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.BuildingBlocks.Mouse;
using PrineRo.Models.Models.BuildingBlocks.SetValue;
using PrineRo.Models.Models.BuildingBlocks.Variables;
using PrineRo.Models.Models.BuildingBlocks.Web;
using PrineRo.Models.Models.Cases;
using PrineRo.Models.Models.DataFiles;
using PrineRo.Models.Models.Dashboard.Enums;
using AggregationStatusEnum = PrineRo.Models.Models.Dashboard.Enums.AggregationStatusEnum;
using EnvironmentConnectionType = PrineRo.Models.Constants.EnvironmentConnectionType;
using WebCaseProxyType = PrineRo.Entities.Enums.WebCaseProxyType;

namespace PrineRo.Models.Extensions
{
    /// <summary>
    /// Extension helpers for flow properties, case statuses, folder paths, block classification and
    /// proxy settings.
    /// </summary>
    public static class ModelsExtensions
    {
        /// <summary>
        /// Returns a new list and leaves the input untouched. Top-level items come first, then the
        /// descendants of each block property in turn. For example, [A, B{C, D{E}}] gives [A, B, C,
        /// D, E]. A block property's FlowProperties must not be null, since copying a null list
        /// throws ArgumentNullException.
        /// </summary>
        public static List<IFlowPropertyM> GetAllProperties(this List<IFlowPropertyM> flowPropertList)
        {
            var result = new List<IFlowPropertyM>(flowPropertList);

            foreach (var property in flowPropertList)
            {
                if (property is IBlockFlowPropertyM blockProperty)
                    result.AddRange(GetAllProperties(blockProperty.FlowProperties));
            }

            return result;
        }

        /// <summary>
        /// Walks nested block properties too, so connections held by inner properties are also
        /// dropped.
        /// </summary>
        public static void DisconnectAllProperties(this List<IFlowPropertyM> flowPropertList, ConnectorM connector)
        {
            foreach (var property in flowPropertList.GetAllProperties())
            {
                property.InputConnector?.Disconnect(connector, true, true);
                property.OutputConnector?.Disconnect(connector, true, true);
            }
        }

        /// <summary>
        /// Each property gets its parent set before it is added to the list. An empty array adds
        /// nothing and assigns no parent.
        /// </summary>
        public static void AddFlowProperty(this List<IFlowPropertyM> flowPropertList, IFlowPropertyM parentFlowProperty, params IFlowPropertyM[] properties)
        {
            if (properties.Any())
            {
                properties.ForEach(x => x.ParentFlowProperty = parentFlowProperty);
                flowPropertList.AddRange(properties);
            }
        }

        /// <summary>
        /// Connecting, Connected, Running and any unlisted status count as not finished.
        /// </summary>
        public static bool IsFinished(this CaseStatusEnum status)
        {
            switch (status)
            {
                case CaseStatusEnum.Cancelled:
                case CaseStatusEnum.Done:
                case CaseStatusEnum.Failed:
                case CaseStatusEnum.Passed:
                case CaseStatusEnum.Error:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// A null folder or null Children gives an empty list. This folder's own elements come
        /// before those of its subfolders. isRecursive only controls the first level: subfolders
        /// are always searched fully once recursion starts.
        /// </summary>
        public static List<Models.Web.Elements.WebElementM> GetWebElements(this WebElementFolderM parentFolder,
            bool isRecursive = true)
        {
            var result = new List<Models.Web.Elements.WebElementM>();

            if (parentFolder == null)
                return result;

            var folders = parentFolder.Children?.OfType<WebElementFolderM>();
            var elements = parentFolder.Children?.OfType<Models.Web.Elements.WebElementM>();

            if (elements != null)
                result.AddRange(elements);

            if (folders != null && isRecursive)
            {
                foreach (var folder in folders)
                    result.AddRange(folder.GetWebElements());
            }

            return result;
        }

        /// <summary>
        /// Builds the chain of parent titles from the root down, excluding the item's own title and
        /// with no trailing separator. For example, Root &gt; A &gt; B &gt; item gives "Root\A\B".
        /// An item with no parent, or a null item, gives an empty string.
        /// </summary>
        public static string GetPath(this HierarchyItemM item)
        {
            if (item?.ParentModel == null) return string.Empty;
            var itemPath = GetPath(item.ParentModel);

            return string.IsNullOrEmpty(itemPath)
                ? item.ParentModel.Title
                : itemPath + @"\" + item.ParentModel.Title;
        }

        /// <summary>
        /// Unlike GetPath, this leaves out the root's title and ends with a separator. For example,
        /// Root &gt; A &gt; B &gt; item gives "A\B\". An item directly under the root gives an
        /// empty string. The item must not be null.
        /// </summary>
        public static string GetPathOld(this HierarchyItemM item)
        {
            var result = string.Empty;

            while (item.ParentModel?.ParentModel != null)
            {
                result = item.ParentModel.Title + @"\" + result;
                item = item.ParentModel;
            }

            return result;
        }

        /// <summary>
        /// Starts from the file's parent and produces the same shape as the HierarchyItemM
        /// overload. For example, Root &gt; A &gt; B &gt; file gives "A\B\". The item must not be
        /// null.
        /// </summary>
        public static string GetPathOld(this DataFileM item)
        {
            var result = string.Empty;
            var parent = item.ParentModel;

            while (parent?.ParentModel != null)
            {
                result = parent.Title + @"\" + result;
                parent = parent.ParentModel;
            }

            return result;
        }

        /// <summary>
        /// Cancelled and Error count as Failed on the dashboard. Connecting, Connected and Running
        /// all show as Running. Any other status maps to NA.
        /// </summary>
        public static AggregationStatusEnum ToAggregationStatus(this CaseStatusEnum caseStatus)
        {
            switch (caseStatus)
            {
                case CaseStatusEnum.Failed:
                case CaseStatusEnum.Cancelled:
                case CaseStatusEnum.Error:
                    return AggregationStatusEnum.Failed;
                case CaseStatusEnum.Done:
                    return AggregationStatusEnum.Done;
                case CaseStatusEnum.Passed:
                    return AggregationStatusEnum.Passed;
                case CaseStatusEnum.Connecting:
                case CaseStatusEnum.Connected:
                case CaseStatusEnum.Running:
                    return AggregationStatusEnum.Running;
            }

            return AggregationStatusEnum.NA;
        }

        /// <summary>
        /// Every given case type must allow the category. An empty list, or case types other than
        /// Web and VirtualDesktop, impose no restriction and give true.
        /// </summary>
        public static bool IsAvailableFor(this BuildingBlockCategoryEnum category, params CaseType[] forCaseType)
        {
            var result = true;

            if (forCaseType.Contains(CaseType.Web))
                result = result && category.IsAvailableForWeb();
            if (forCaseType.Contains(CaseType.VirtualDesktop))
                result = result && category.IsAvailableForVirtualDesktop();

            return result;
        }

        /// <summary>
        /// Must exclude the same categories that GetNotAvailableBlocks lists for CaseType.Web;
        /// change both together.
        /// </summary>
        public static bool IsAvailableForWeb(this BuildingBlockCategoryEnum category)
        {
            return category != BuildingBlockCategoryEnum.FindAndGet &&
                   category != BuildingBlockCategoryEnum.MouseAndKeyboard &&
                   category != BuildingBlockCategoryEnum.DesktopUI;
        }

        /// <summary>
        /// Must exclude the same categories that GetNotAvailableBlocks lists for
        /// CaseType.VirtualDesktop.
        /// </summary>
        public static bool IsAvailableForVirtualDesktop(this BuildingBlockCategoryEnum category)
        {
            return category != BuildingBlockCategoryEnum.Web &&
                   category != BuildingBlockCategoryEnum.DesktopUI;
        }

        public static bool IsLocal(this EnvironmentConnectionType connectionType)
        {
            return connectionType == EnvironmentConnectionType.Local;
        }

        public static bool IsRemoteAgent(this EnvironmentConnectionType connectionType)
        {
            return connectionType == EnvironmentConnectionType.RemoteAgent;
        }

        /// <summary>
        /// Only the hosted and grid connection types count as web. Local and RemoteAgent do not.
        /// </summary>
        public static bool IsWeb(this EnvironmentConnectionType connectionType)
        {
            return connectionType == EnvironmentConnectionType.BrowserStack ||
                   connectionType == EnvironmentConnectionType.SauceLabs ||
                   connectionType == EnvironmentConnectionType.SeleniumGrid;
        }

        /// <summary>
        /// Throws NullReferenceException when flowchart is null, because the call goes straight to
        /// its BuildingBlockMs. A null block list inside it yields an empty result instead.
        /// </summary>
        public static IEnumerable<Tuple<Guid?, string>> GetMixedBlockTitles(this FlowchartM flowchart,
            params CaseType[] forCaseType)
        {
            return GetMixedBlockTitles(flowchart.BuildingBlockMs, forCaseType);
        }

        /// <summary>
        /// Plain blocks whose category is not available for every given case type are reported with
        /// a null Guid. Group blocks are searched inside, and their offending inner blocks are
        /// reported by their own titles. A custom block is reported once, by its own title and
        /// TemplateId, when anything inside its flowchart is mixed. With no case types nothing is
        /// reported. GetCategory throws for an unmapped block type, which aborts the whole check.
        /// </summary>
        public static IEnumerable<Tuple<Guid?, string>> GetMixedBlockTitles(this List<IBuildingBlockM> blocks,
            params CaseType[] forCaseType)
        {
            if (blocks == null)
                return new Tuple<Guid?, string>[0];

            var result = new List<Tuple<Guid?, string>>();
            var wrongCategoryBlocks = blocks.Where(c => !c.GetCategory().IsAvailableFor(forCaseType)).ToList();

            if (wrongCategoryBlocks.Any())
                result.AddRange(wrongCategoryBlocks.Select(c => new Tuple<Guid?, string>(null, c.Title)));

            // Group blocks must have a non-null Flowchart here; only custom blocks are
            // null-checked below.
            foreach (var group in blocks.OfType<GroupBuildingBlockM>())
                result.AddRange(GetMixedBlockTitles(group.Flowchart.BuildingBlockMs, forCaseType));

            foreach (var custom in blocks.OfType<CustomBuildingBlockM>())
            {
                // The custom block's own category (Custom) passes every availability check, so it
                // is only reported through its contents. Its inner titles are not added to the
                // result.
                if (custom.Flowchart?.GetMixedBlockTitles(forCaseType).Any() == true)
                    result.Add(new Tuple<Guid?, string>(custom.TemplateId, custom.Title));
            }

            return result;
        }

        /// <summary>
        /// Every block type must appear here and in GetCategory; an unlisted type throws
        /// NotSupportedException naming it, or "{null}" for a null block. Type patterns are tested
        /// top to bottom, so a type deriving from an earlier-listed type takes that earlier result.
        /// </summary>
        public static BuildingBlockLogicalType GetLogicalType(this IBuildingBlockM bb)
        {
            switch (bb)
            {
                case AreaBuildingBlockM _:
                case CalculateBuildingBlockM _:
                case ChangeTextBuildingBlockM _:
                case CommentBuildingBlockM _:
                case DateTimeBuildingBlockM _:
                case GetClipboardBuildingBlockModel _:
                case GetWebElementAttributeBuildingBlockModel _:
                case GroupValueInputBuildingBlockM _:
                case GroupValueOutputBuildingBlockM _:
                case LoadVariableBuildingBlockM _:
                case NumberBuildingBlockM _:
                case OffsetAreaBuildingBlockM _:
                case OffsetDateTimeBuildingBlockM _:
                case OffsetPositionBuildingBlockM _:
                case PositionBuildingBlockM _:
                case TextBuildingBlockM _:
                    return BuildingBlockLogicalType.Function;
                case BreakIterationBuildingBlockModel _:
                case ClearWebCookieBuildingBlockModel _:
                case ClickBuildingBlockM _:
                case ClickImageBuildingBlockM _:
                case ClickTextBuildingBlockM _:
                case ClickWebElementBuildingBlockModel _:
                case ClickWebPositionBuildingBlockModel _:
                case CloseWebBrowserBuildingBlockModel _:
                case CloseWindowsBuildingBlockModel _:
                case CommandLineBlockM _:
                case CompareBuildingBlockM _:
                case DateTimeGeneratorBuildingBlockM _:
                case DoneBuildingBlockM _:
                case DragBuildingBlockM _:
                case DragWebElementBuildingBlockModel _:
                case FailBuildingBlockM _:
                case FindImageBuildingBlockM _:
                case FindTextBuildingBlockM _:
                case FindWebElementBuildingBlockModel _:
                case GetNumberBuildingBlockM _:
                case GetTextBuildingBlockM _:
                case GetWebBrowserDetailsBuildingBlockModel _:
                case GetWebCookieBuildingBlockModel _:
                case GetWebNumberBuildingBlockModel _:
                case GetWebTextBuildingBlockModel _:
                case GroupExecutionInputBuildingBlockM _:
                case GroupExecutionOutputBuildingBlockM _:
                case HandleWebAlertBuildingBlockModel _:
                case HoverImageBuildingBlockM _:
                case HoverPositionBuildingBlockM _:
                case HoverTextBuildingBlockM _:
                case HoverWebElementBuildingBlockModel _:
                case HoverWebPositionBuildingBlockModel _:
                case HttpRequestBuildingBlockM _:
                case LogMessageBuildingBlockM _:
                case LogScreenshotBuildingBlockM _:
                case LogWebScreenshotBuildingBlockModel _:
                case LoopBuildingBlockM _:
                case NavigateWebBuildingBlockModel _:
                case NumberGeneratorBuildingBlockM _:
                case PassBuildingBlockM _:
                case PasswordGeneratorBuildingBlock _:
                case PressKeyBlockM _:
                case ReadDatabaseBuildingBlockM _:
                case ReadTabularDataBuildingBlockM _:
                case RegularExpressionBuildingBlockM _:
                case ReleaseKeyBlockM _:
                case RunWebJavascriptBuildingBlockModel _:
                case SaveVariableBuildingBlockM _:
                case ScrollMouseWheelBuildingBlockM _:
                case SelectTextBuildingBlockM _:
                case SendMailBuildingBlockM _:
                case SetClipboardBuildingBlockModel _:
                case SetWebCookieBuildingBlockModel _:
                case SetWebDropDownBuildingBlockModel _:
                case GetWebDropDownBuildingBlockModel _:
                case StartBuildingBlockM _:
                case StartWebBrowserBuildingBlockModel _:
                case SwitchBuildingBlockM _:
                case TypeTextBuildingBlockM _:
                case TypeWebTextBuildingBlockModel _:
                case UseBrowserWindowBuildingBlockModel _:
                case UpdateUIWindowBuildingBlockModel _:
                case WaitBuildingBlockM _:
                case InvokeUIElementBuildingBlockModel _:
                case FindDesktopElementBuildingBlockModel _:
                case WebUploadBuildingBlockModel _:
                case GetUIElementTextBuildingBlockModel _:
                case ClickUIElementBuildingBlockModel _:
                case SetUIElementValueBuildingBlockModel _:
                case GetUIElementNumberBuildingBlockModel _:
                case CollapseUIElementBuildingBlockModel _:
                case ExpandUIElementBuildingBlockModel _:
                case ToggleUIElementBuildingBlockModel _:
                case StartApplicationBuildingBlockModel _:
                case SelectUIElementBuildingBlockModel _:
                case GetUISelectionBuildingBlockModel _:
                case UseDesktopUIWindowBuildingBlockModel _:
                case CloseUIWindowBuildingBlockModel _:
                case GetDetailsUIWindowBuildingBlockModel _:
                case DragUIElementBuildingBlockModel _:
                case CodeCSharpBuildingBlockModel _:
                    return BuildingBlockLogicalType.Execution;
                case CustomBuildingBlockM _:
                case GroupBuildingBlockM _:
                    return BuildingBlockLogicalType.Module;
                // Only the stopwatch block is ExecutionUpdatable.
                case StopwatchBuildingBlockM _:
                    return BuildingBlockLogicalType.ExecutionUpdatable;
            }

            throw new NotSupportedException(bb?.GetType().FullName ?? "{null}");
        }

        /// <summary>
        /// The category returned here drives IsAvailableFor, so moving a block between categories
        /// changes which case types accept it. Unlisted types throw like GetLogicalType.
        /// </summary>
        public static BuildingBlockCategoryEnum GetCategory(this IBuildingBlockM bb)
        {
            switch (bb)
            {
                case LoadVariableBuildingBlockM _:
                case SaveVariableBuildingBlockM _:
                    return BuildingBlockCategoryEnum.Variables;
                case AreaBuildingBlockM _:
                case DateTimeBuildingBlockM _:
                case NumberBuildingBlockM _:
                case PositionBuildingBlockM _:
                case TextBuildingBlockM _:
                    return BuildingBlockCategoryEnum.SetValue;
                case CustomBuildingBlockM _:
                    return BuildingBlockCategoryEnum.Custom;
                case GroupBuildingBlockM _:
                    return BuildingBlockCategoryEnum.Group;
                case ClickBuildingBlockM _:
                case ClickImageBuildingBlockM _:
                case ClickTextBuildingBlockM _:
                case DragBuildingBlockM _:
                case HoverImageBuildingBlockM _:
                case HoverPositionBuildingBlockM _:
                case HoverTextBuildingBlockM _:
                case PressKeyBlockM _:
                case ReleaseKeyBlockM _:
                case ScrollMouseWheelBuildingBlockM _:
                case TypeTextBuildingBlockM _:
                    return BuildingBlockCategoryEnum.MouseAndKeyboard;
                case DoneBuildingBlockM _:
                    return BuildingBlockCategoryEnum.Done;
                case GroupExecutionInputBuildingBlockM _:
                    return BuildingBlockCategoryEnum.ModuleInput;
                case GroupExecutionOutputBuildingBlockM _:
                    return BuildingBlockCategoryEnum.ModuleOutput;
                case FailBuildingBlockM _:
                    return BuildingBlockCategoryEnum.Fail;
                case GroupValueInputBuildingBlockM _:
                    return BuildingBlockCategoryEnum.ModuleValueInput;
                case GroupValueOutputBuildingBlockM _:
                    return BuildingBlockCategoryEnum.ModuleValueOutput;
                case PassBuildingBlockM _:
                    return BuildingBlockCategoryEnum.Pass;
                case StartBuildingBlockM _:
                    return BuildingBlockCategoryEnum.Start;
                case FindImageBuildingBlockM _:
                case FindTextBuildingBlockM _:
                case GetNumberBuildingBlockM _:
                case GetTextBuildingBlockM _:
                case SelectTextBuildingBlockM _:
                    return BuildingBlockCategoryEnum.FindAndGet;
                case CommentBuildingBlockM _:
                case LogMessageBuildingBlockM _:
                case LogScreenshotBuildingBlockM _:
                case StopwatchBuildingBlockM _:
                    return BuildingBlockCategoryEnum.Debugging;
                case CommandLineBlockM _:
                case HttpRequestBuildingBlockM _:
                case ReadDatabaseBuildingBlockM _:
                case ReadTabularDataBuildingBlockM _:
                case SendMailBuildingBlockM _:
                    return BuildingBlockCategoryEnum.DataDriven;
                case ClearWebCookieBuildingBlockModel _:
                case ClickWebElementBuildingBlockModel _:
                case ClickWebPositionBuildingBlockModel _:
                case CloseWebBrowserBuildingBlockModel _:
                case DragWebElementBuildingBlockModel _:
                case FindWebElementBuildingBlockModel _:
                case GetWebBrowserDetailsBuildingBlockModel _:
                case GetWebCookieBuildingBlockModel _:
                case GetWebElementAttributeBuildingBlockModel _:
                case GetWebNumberBuildingBlockModel _:
                case GetWebTextBuildingBlockModel _:
                case HandleWebAlertBuildingBlockModel _:
                case HoverWebElementBuildingBlockModel _:
                case HoverWebPositionBuildingBlockModel _:
                case LogWebScreenshotBuildingBlockModel _:
                case NavigateWebBuildingBlockModel _:
                case RunWebJavascriptBuildingBlockModel _:
                case SetWebCookieBuildingBlockModel _:
                case SetWebDropDownBuildingBlockModel _:
                case GetWebDropDownBuildingBlockModel _:
                case StartWebBrowserBuildingBlockModel _:
                case TypeWebTextBuildingBlockModel _:
                case UseBrowserWindowBuildingBlockModel _:
                case WebUploadBuildingBlockModel _:
                    return BuildingBlockCategoryEnum.Web;
                case BreakIterationBuildingBlockModel _:
                case CalculateBuildingBlockM _:
                case ChangeTextBuildingBlockM _:
                case CloseWindowsBuildingBlockModel _:
                case CompareBuildingBlockM _:
                case GetClipboardBuildingBlockModel _:
                case LoopBuildingBlockM _:
                case OffsetAreaBuildingBlockM _:
                case OffsetDateTimeBuildingBlockM _:
                case OffsetPositionBuildingBlockM _:
                case RegularExpressionBuildingBlockM _:
                case SetClipboardBuildingBlockModel _:
                case SwitchBuildingBlockM _:
                case WaitBuildingBlockM _:
                case CodeCSharpBuildingBlockModel _:
                    return BuildingBlockCategoryEnum.Logic;
                case DateTimeGeneratorBuildingBlockM _:
                case NumberGeneratorBuildingBlockM _:
                case PasswordGeneratorBuildingBlock _:
                    return BuildingBlockCategoryEnum.Generators;
                case ClickUIElementBuildingBlockModel _:
                case CollapseUIElementBuildingBlockModel _:
                case ExpandUIElementBuildingBlockModel _:
                case FindDesktopElementBuildingBlockModel _:
                case GetUIElementNumberBuildingBlockModel _:
                case GetUIElementTextBuildingBlockModel _:
                case GetUISelectionBuildingBlockModel _:
                case InvokeUIElementBuildingBlockModel _:
                case SelectUIElementBuildingBlockModel _:
                case SetUIElementValueBuildingBlockModel _:
                case StartApplicationBuildingBlockModel _:
                case UseDesktopUIWindowBuildingBlockModel _:
                case ToggleUIElementBuildingBlockModel _:
                case UpdateUIWindowBuildingBlockModel _:
                case CloseUIWindowBuildingBlockModel _:
                case GetDetailsUIWindowBuildingBlockModel _:
                case DragUIElementBuildingBlockModel _:
                    return BuildingBlockCategoryEnum.DesktopUI;
            }

            throw new NotSupportedException(bb?.GetType().FullName ?? "{null}");
        }

        /// <summary>
        /// The model must not be null; its ProxyType is converted before being passed on.
        /// </summary>
        public static WebProxy ToProxy(this WebCaseProxySettings model)
        {
            return new WebProxy(model.ProxyType.ToProxy(), model.ProxyAutoConfigUrl, model.HttpProxy, model.SslProxy);
        }

        /// <summary>
        /// Any value not listed, including new ones, maps to WebProxyType.None.
        /// </summary>
        public static WebProxyType ToProxy(this WebCaseProxyType proxy)
        {
            switch (proxy)
            {
                case WebCaseProxyType.Auto:
                    return WebProxyType.Auto;
                case WebCaseProxyType.Manual:
                    return WebProxyType.Manual;
                case WebCaseProxyType.System:
                    return WebProxyType.System;
                default:
                    return WebProxyType.None;
            }
        }

        /// <summary>
        /// Mirrors IsAvailableForWeb and IsAvailableForVirtualDesktop. Any other case type gets an
        /// empty array, meaning every category is allowed.
        /// </summary>
        public static BuildingBlockCategoryEnum[] GetNotAvailableBlocks(this CaseType caseType)
        {
            switch (caseType)
            {
                case CaseType.Web:
                    return new[]
                    {
                        BuildingBlockCategoryEnum.FindAndGet,
                        BuildingBlockCategoryEnum.MouseAndKeyboard,
                        BuildingBlockCategoryEnum.DesktopUI
                    };
                case CaseType.VirtualDesktop:
                    return new[] { BuildingBlockCategoryEnum.Web, BuildingBlockCategoryEnum.DesktopUI };

            }

            return new BuildingBlockCategoryEnum[0];
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Constants;
using PrineRo.Models.Dictionaries;
using PrineRo.Models.Extensions;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.BlockFlowProperties
{
    /// <summary>
    /// Block whose first child is a choice from a dictionary; the other children are the settings
    /// of the choices. DictionaryKey holds the Key of the choice child, which the editor uses to
    /// tell it from the settings it shows or hides.
    /// </summary>
    public class DictionaryContentBlockFlowProperty : FlowPropertyBase, IBlockFlowPropertyM
    {
        /// <summary>
        /// This leaves DictionaryKey and FlowProperties null.
        /// </summary>
        protected DictionaryContentBlockFlowProperty()
        {
        }

        public DictionaryContentBlockFlowProperty(IBuildingBlockM parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys key,
            DictionaryFlowProperty selector, bool isMain, params IFlowPropertyM[] content)
            : base(parentBuildingBlock, key, FlowPropertyType.Value, isMain)
        {
            // The key is read from selector, so a null selector throws here, before any child is
            // added.
            DictionaryKey = selector.Key;
            FlowProperties = new List<IFlowPropertyM>();
            // The selector always comes first, ahead of content, so the choice child is always at
            // index 0.
            FlowProperties.AddFlowProperty(this, new IFlowPropertyM[] { selector }.Concat(content).ToArray());
        }

        public string DictionaryKey { get; set; }

        public List<IFlowPropertyM> FlowProperties { get; set; }

        /// <summary>
        /// The choice child is keyed by key and offers the entries of the dictionary registered
        /// under dictionaryKey, starting at its first entry.
        /// </summary>
        protected static DictionaryFlowProperty Selector(IBuildingBlockM parentBuildingBlock, string key, string dictionaryKey, bool isMain)
        {
            // The key is replaced after construction, so selectors from the same dictionary can
            // sit under different keys. Every selector passes true as the fifth argument.
            return new DictionaryFlowProperty(parentBuildingBlock, dictionaryKey, DictionaryFlowPropertyKeys.Type, isMain, true) { Key = key };
        }

        private static DictionaryContentBlockFlowProperty Create(IBuildingBlockM parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys key,
            string dictionaryKey, bool isMain, params IFlowPropertyM[] content)
        {
            // The key and the dictionary name are the same, so the choice child is found under the
            // dictionary's name.
            return new DictionaryContentBlockFlowProperty(parentBuildingBlock, key, Selector(parentBuildingBlock, dictionaryKey, dictionaryKey, isMain), isMain, content);
        }

        private static SignalFlowProperty Signal(IBuildingBlockM parentBuildingBlock, SignalFlowPropertyKeys key, bool isMain)
        {
            // Every signal made here is of type Execution.
            return new SignalFlowProperty(parentBuildingBlock, FlowPropertyType.Execution, key, isMain);
        }

        public static DictionaryContentBlockFlowProperty CreateUseOccurrenceBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The choice from UseOccurrence comes with the index of the current occurrence and a
            // Completed signal.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.UseOccuranceBlock, DictionariesRepository.UseOccurrence, isMain,
                new NumberResultFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.CurrentIndex, isMain),
                Signal(parentBuildingBlock, SignalFlowPropertyKeys.Completed, isMain));
        }

        public static DictionaryContentBlockFlowProperty CreateScrollBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The choice is keyed by the Type key rather than by its dictionary name, and its
            // setting is the scroll amount.
            return new DictionaryContentBlockFlowProperty(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.ScrollBlock,
                Selector(parentBuildingBlock, DictionaryFlowPropertyKeys.Type.Key, DictionariesRepository.ExtendedDirectionVertical, isMain), isMain,
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.ScrollAmount, DictionaryFlowPropertyKeys.ScrollAmount, isMain));
        }

        /// <summary>
        /// filterKey becomes the choice's Key, and fullMatching picks the dictionary. For example,
        /// the defaults give key Filter on the Filter dictionary, while fullMatching true gives key
        /// Filter on FullFilter.
        /// </summary>
        public static DictionaryContentBlockFlowProperty CreateFilterTextBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false,
            string filterKey = DictionariesRepository.Filter, bool fullMatching = false)
        {
            return new DictionaryContentBlockFlowProperty(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.FilterTextBlock,
                Selector(parentBuildingBlock, filterKey, fullMatching ? DictionariesRepository.FullFilter : DictionariesRepository.Filter, isMain), isMain,
                new TextFlowProperty(parentBuildingBlock, TextFlowPropertyKeys.FilterValueText, isMain));
        }

        /// <summary>
        /// The key is Filter, the same as the text filter, but the entries come from CompareFilter.
        /// The value to compare starts with no number.
        /// </summary>
        public static DictionaryContentBlockFlowProperty CreateFilterNumberBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            return new DictionaryContentBlockFlowProperty(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.FilterNumberBlock,
                Selector(parentBuildingBlock, DictionariesRepository.Filter, DictionariesRepository.CompareFilter, isMain), isMain,
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.ValueA, (LNumber)null, isMain));
        }

        public static DictionaryContentBlockFlowProperty CreateWebNavigationModeBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The choice is keyed by the literal NavigationMode rather than by a dictionary name.
            return new DictionaryContentBlockFlowProperty(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.WebNavigationTypeBlock,
                Selector(parentBuildingBlock, "NavigationMode", DictionariesRepository.WebNavigationMode, isMain), isMain,
                new TypeTextBlockFlowProperty(parentBuildingBlock, TypeTextBlockFlowPropertyKeys.Url, isMain: isMain));
        }

        public static DictionaryContentBlockFlowProperty CreateWebDropDownFilterBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // There are two selectors. The first, under the Method key, is the choice and the one
            // DictionaryKey names. The second, under Filter, is a setting that is itself a choice
            // from WebDropdownDictionary.
            return new DictionaryContentBlockFlowProperty(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.WebDropdownFilterBlock,
                Selector(parentBuildingBlock, DictionaryFlowPropertyKeys.Method.Key, DictionariesRepository.SetWebDropdown, isMain), isMain,
                Selector(parentBuildingBlock, DictionariesRepository.Filter, DictionariesRepository.WebDropdownDictionary, isMain));
        }

        public static DictionaryContentBlockFlowProperty CreateSetUIValueBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // A choice from SetUIElementValue, with a number setting and a text setting.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.SetUIElementValueBlock, DictionariesRepository.SetUIElementValue, isMain,
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.SetRangeValue, (LNumber)null, isMain),
                new TypeTextBlockFlowProperty(parentBuildingBlock, TypeTextBlockFlowPropertyKeys.Text, isMain: isMain));
        }

        public static DictionaryContentBlockFlowProperty CreateSelectBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // No content is passed, so the choice is the only child.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.SelectPatternBlock, DictionariesRepository.SelectPattern, isMain);
        }

        public static DictionaryContentBlockFlowProperty CreateGetSelectionResultBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // No content is passed, so the choice is the only child.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.GetSelectionResultBlock, DictionariesRepository.GetSelectionResult, isMain);
        }

        public static DictionaryContentBlockFlowProperty CreateClickAndInvokeBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The only setting is the mouse button.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.ClickAndInvokePatternBlock, DictionariesRepository.ClickAndInvokePattern, isMain,
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.MouseButtons, DictionaryFlowPropertyKeys.MouseButton, isMain));
        }

        /// <summary>
        /// One setting per pattern method that takes an argument; the editor shows only those of
        /// the chosen method.
        /// </summary>
        public static DictionaryContentBlockFlowProperty CreateDesktopElementPatternMethodsBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The ScrollAmount dictionary backs three settings under different keys: horizontal,
            // vertical and plain scroll amount.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.PatternMethodsBlock, DictionariesRepository.PatternMethods, isMain,
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.DockPosition, DictionaryFlowPropertyKeys.DockPosition, isMain),
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.SetCurrentView, (LNumber)null, isMain),
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.SetRangeValue, (LNumber)null, isMain),
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.ScrollAmount, DictionaryFlowPropertyKeys.HorizontalAmount, isMain),
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.ScrollAmount, DictionaryFlowPropertyKeys.VerticalAmount, isMain),
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.ScrollAmount, DictionaryFlowPropertyKeys.ScrollAmount, isMain),
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.HorizontalPercentAmount, (LNumber)null, isMain),
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.VerticalPercentAmount, (LNumber)null, isMain),
                new PositionBlockFlowProperty(parentBuildingBlock, PositionBlockFlowPropertyKeys.Position, isMain: isMain),
                new PositionBlockFlowProperty(parentBuildingBlock, PositionBlockFlowPropertyKeys.Size, isMain: isMain),
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.Degrees, (LNumber)null, isMain),
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.WindowVisualState, DictionaryFlowPropertyKeys.WindowVisualState, isMain),
                new TextFlowProperty(parentBuildingBlock, TextFlowPropertyKeys.SetValue, isMain),
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.LegacySelect, (LNumber)null, isMain),
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.StartListeningType, DictionaryFlowPropertyKeys.StartListeningType, isMain),
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.MouseButtons, DictionaryFlowPropertyKeys.MouseButton, isMain),
                new DictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.MouseSpeed, DictionaryFlowPropertyKeys.MouseSpeed, isMain));
        }

        public static DictionaryContentBlockFlowProperty CreateRegularExpressionMethodBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The use-occurrence block is nested, so this block holds a second choice child with
            // its own DictionaryKey.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.RegularExpressionMethodBlock, DictionariesRepository.RegularExpressionMethod, isMain,
                new TextFlowProperty(parentBuildingBlock, TextFlowPropertyKeys.Replacement, isMain),
                CreateUseOccurrenceBlock(parentBuildingBlock, isMain),
                Signal(parentBuildingBlock, SignalFlowPropertyKeys.NotFound, isMain),
                new NumberResultFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.Count, isMain));
        }

        /// <summary>
        /// Row choice of a table read: the first row, a row by index, or one row per iteration.
        /// </summary>
        public static DictionaryContentBlockFlowProperty CreateReadTabularRowBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The row content comes from ReadRowContent, which subclasses can reuse.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.ReadRowBlock, DictionariesRepository.ReadRowMethod, isMain,
                ReadRowContent(parentBuildingBlock, isMain));
        }

        /// <summary>
        /// Every call builds a new array and new properties, so two blocks never share child
        /// instances.
        /// </summary>
        protected static IFlowPropertyM[] ReadRowContent(IBuildingBlockM parentBuildingBlock, bool isMain)
        {
            return new IFlowPropertyM[]
            {
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.RowIndex, (LNumber)null, isMain),
                new NumberResultFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.CurrentIndex, isMain),
                Signal(parentBuildingBlock, SignalFlowPropertyKeys.Completed, isMain),
                Signal(parentBuildingBlock, SignalFlowPropertyKeys.NotFound, isMain)
            };
        }

        public static DictionaryContentBlockFlowProperty CreateHttpRequestMethod(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The choice is keyed by the Method key, and the request body is its one setting.
            return new DictionaryContentBlockFlowProperty(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.HttpRequestBlock,
                Selector(parentBuildingBlock, DictionaryFlowPropertyKeys.Method.Key, DictionariesRepository.HttpRequestMethod, isMain), isMain,
                new TypeTextBlockFlowProperty(parentBuildingBlock, TypeTextBlockFlowPropertyKeys.Body, isMain: isMain));
        }

        public static DictionaryContentBlockFlowProperty CreateHandleAlertWebBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // Name and password are single-line, and the password is entered in password mode.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.HandleWebAlertBlock, DictionariesRepository.HandleWebAlertMode, isMain,
                new TypeTextBlockFlowProperty(parentBuildingBlock, TypeTextBlockFlowPropertyKeys.Text, isMain: isMain),
                new TextFlowProperty(parentBuildingBlock, TextFlowPropertyKeys.Name, isMain) { IsInSingleLine = true },
                new TextFlowProperty(parentBuildingBlock, TextFlowPropertyKeys.Password, isMain) { IsInSingleLine = true, IsPasswordInputMode = true });
        }

        public static DictionaryContentBlockFlowProperty CreateGetWebCookieBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The headers setting comes with two execution signals, Source and Completed.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.GetWebCookieBlock, DictionariesRepository.GetCookieMode, isMain,
                new TypeTextBlockFlowProperty(parentBuildingBlock, TypeTextBlockFlowPropertyKeys.Headers, isMain: isMain),
                Signal(parentBuildingBlock, SignalFlowPropertyKeys.Source, isMain),
                Signal(parentBuildingBlock, SignalFlowPropertyKeys.Completed, isMain));
        }

        public static DictionaryContentBlockFlowProperty CreateClearWebCookieBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The only setting is a text property.
            return Create(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.ClearWebCookieBlock, DictionariesRepository.ClearCookieMode, isMain,
                new TypeTextBlockFlowProperty(parentBuildingBlock, TypeTextBlockFlowPropertyKeys.Text, isMain: isMain));
        }

        /// <summary>
        /// Desktop or an emulated device; a device gets the emulated screen size, pixel rate and
        /// user agent.
        /// </summary>
        public static DictionaryContentBlockFlowProperty CreateBrowserEmulationModeBlock(IBuildingBlockM parentBuildingBlock, bool isMain = false)
        {
            // The choice is grouped and keyed by BrowserMode. The emulation defaults are 320 wide,
            // 640 high and a pixel rate of 2, and the user agent starts empty.
            return new DictionaryContentBlockFlowProperty(parentBuildingBlock, DictionaryContentBlockFlowPropertyKeys.BrowserModeBlock,
                new GroupedDictionaryFlowProperty(parentBuildingBlock, DictionariesRepository.BrowserMode, DictionaryFlowPropertyKeys.Mode, isMain) { Key = DictionariesRepository.BrowserMode }, isMain,
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.EmulationWidth, new LNumber(320), isMain),
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.EmulationHeight, new LNumber(640), isMain),
                new NumberFlowProperty(parentBuildingBlock, NumberFlowPropertyKeys.EmulationPixelRate, new LNumber(2), isMain),
                new TextFlowProperty(parentBuildingBlock, TextFlowPropertyKeys.UserAgent, isMain));
        }
    }
}

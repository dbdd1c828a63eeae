using System.Collections.Concurrent;
using System.Threading;
using PrineRo.Models.Dictionaries.Abstractions;
using PrineRo.Models.Dictionaries.Library;

namespace PrineRo.Models.Dictionaries
{
    /// <summary>
    /// Single shared registry of named choice lists. Entries are stored in a concurrent dictionary,
    /// so registrations and lookups may come from several threads.
    /// </summary>
    public class DictionariesRepository
    {
        #region Dictioaries keys
        /// <summary>
        /// Keys are matched exactly and case-sensitively. Most equal their constant's name, but
        /// some hold a different string. In every case the string value, not the constant's name,
        /// is what gets stored and looked up.
        /// </summary>
        public const string BrowserMode = nameof(BrowserMode);
        public const string CompareOperators = nameof(CompareOperators);
        public const string ExtendedCompareOperators = nameof(ExtendedCompareOperators);
        public const string MathOperators = nameof(MathOperators);
        public const string MouseButtons = nameof(MouseButtons);
        public const string OnlyOneMouseButtons = nameof(OnlyOneMouseButtons);
        public const string TextOperators = nameof(TextOperators);
        public const string CoordinateOperators = nameof(CoordinateOperators);
        public const string DirectionVertical = nameof(DirectionVertical);
        public const string ExtendedDirectionVertical = nameof(ExtendedDirectionVertical);
        public const string VariableScope = nameof(VariableScope);
        public const string NumberTypes = nameof(NumberTypes);
        public const string ImageRecognitionPixelPrecisions = nameof(ImageRecognitionPixelPrecisions);
        public const string ImageRecognitionColorPrecisions = nameof(ImageRecognitionColorPrecisions);
        public const string ImageRecognitionScalePrecisions = nameof(ImageRecognitionScalePrecisions);
        public const string KeySpeed = nameof(KeySpeed);
        public const string UploadSource = nameof(UploadSource);
        public const string MouseSpeed = nameof(MouseSpeed);
        public const string Filter = nameof(Filter);
        public const string FullFilter = nameof(FullFilter);
        public const string SearchTextPattern = nameof(SearchTextPattern);
        public const string SetUIElementValue = nameof(SetUIElementValue);
        public const string ClickAndInvokePattern = nameof(ClickAndInvokePattern);
        public const string SelectPattern = nameof(SelectPattern);
        public const string GetSelectionResult = nameof(GetSelectionResult);
        public const string CompareFilter = nameof(CompareFilter);
        /// <summary>
        /// The value differs from the constant's name; lookups must use this exact string.
        /// </summary>
        public const string WebDropdownDictionary = "WebDropdownFilter";
        public const string InputTextMethod = nameof(InputTextMethod);
        public const string UseOccurrence = nameof(UseOccurrence);
        public const string DateTimeOperators = "DateTimeOperatorDictionary";
        public const string StartAction = nameof(StartAction);
        public const string CloseWindowsActions = "CloseWindows";
        public const string HttpRequestMethod = nameof(HttpRequestMethod);
        public const string ReadRowMethod = nameof(ReadRowMethod);
        public const string BreakIterationType = nameof(BreakIterationType);
        public const string CommandLineMethod = nameof(CommandLineMethod);
        public const string RegularExpressionMethod = nameof(RegularExpressionMethod);
        public const string WebBrowser = nameof(WebBrowser);
        public const string WindowMode = nameof(WindowMode);
        /// <summary>
        /// The value differs from the constant's name; any caller passing a literal must match it
        /// exactly.
        /// </summary>
        public const string MouseSimpleButtonsDouble = "MouseeSimpleButtonsDouble";
        public const string GetCookieMode = nameof(GetCookieMode);
        public const string ClearCookieMode = nameof(ClearCookieMode);
        public const string HandleWebAlertMode = nameof(HandleWebAlertMode);
        public const string WebNavigationMode = nameof(WebNavigationMode);
        public const string SetWebDropdown = nameof(SetWebDropdown);
        public const string GetWebWindowMethod = "GetWebWindowMethodDictionary";
        public const string InvokeUIElementMethod = "InvokeUIElementMethodDictionary";
        public const string DockPosition = nameof(DockPosition);
        public const string ScrollAmount = nameof(ScrollAmount);
        public const string WindowVisualState = nameof(WindowVisualState);
        public const string StartListeningType = nameof(StartListeningType);
        public const string PatternMethods = nameof(PatternMethods);
        public const string OcrLanguage = nameof(OcrLanguage);
        public const string OcrConcurrency = nameof(OcrConcurrency);
        public const string UseDesktopWindowSourceType = nameof(UseDesktopWindowSourceType);
        public const string UseDesktopWindowMethod = nameof(UseDesktopWindowMethod);
        public const string UseDesktopWindowCondition = nameof(UseDesktopWindowCondition);
        public const string GetUpdateDesktopWindowMethod = "UpdateDesktopWindowMethod";
        public const string GetCloseDesktopWindowMethod = "CloseDesktopWindowMethod";
        #endregion
        /// <summary>
        /// Private, so the only instance comes from Instance. All defaults are registered before
        /// the instance can be published.
        /// </summary>
        private DictionariesRepository()
        {
            repository = new ConcurrentDictionary<string, ILDictionary>();
            RegisterDefaultDictionaries();
        }
        private static DictionariesRepository instance;
        public static DictionariesRepository Instance
        {
            get
            {
                // Lazy creation without a lock. Two threads may each build a repository.
                // CompareExchange stores only the first, and every caller returns the stored one,
                // so the extra copy is discarded.
                if (instance != null)
                    return instance;

                var newRepository = new DictionariesRepository();
                Interlocked.CompareExchange(ref instance, newRepository, null);
                return instance;
            }
        }

        private readonly ConcurrentDictionary<string, ILDictionary> repository;

        /// <summary>
        /// Without overrideExisted, an existing key is kept and false is returned. With it, the old
        /// entry is removed and the new one added in two separate steps. If another thread adds the
        /// key in between, TryAdd fails and false is returned.
        /// </summary>
        public bool Register(string key, ILDictionary dictionary, bool overrideExisted = false)
        {
            if (repository.ContainsKey(key) && overrideExisted)
            {
                // If another thread removed the key first, TryRemove fails and nothing is added.
                if (!repository.TryRemove(key, out _))
                {
                    return false;
                }
            }
            return repository.TryAdd(key, dictionary);
        }
        /// <summary>
        /// Returns null for an unknown key instead of throwing.
        /// </summary>
        public ILDictionary Get(string key)
        {
            if (!repository.TryGetValue(key, out var dictionary))
                return null;
            return dictionary;
        }
        /// <summary>
        /// Also returns null when the key exists but its entry is not a TDictionary.
        /// </summary>
        public TDictionary Get<TDictionary>(string key) where TDictionary : class, ILDictionary
        {
            return Get(key) as TDictionary;
        }

        /// <summary>
        /// Runs once, from the constructor. Override is off and return values are ignored, so a
        /// repeated key keeps its first dictionary.
        /// </summary>
        private void RegisterDefaultDictionaries()
        {
            Register(CompareOperators, CompareOperatorDictionary.Dictionary);
            Register(ExtendedCompareOperators, CompareOperatorDictionary.ExtendedDictionary);
            Register(MathOperators, MathOperatorDictionary.Dictionary);
            Register(MouseButtons, MouseButtonsDictionary.Dictionary);
            Register(MouseSimpleButtonsDouble, MouseButtonsDictionary.SimpleButtonDoubleDictionary);
            Register(OnlyOneMouseButtons, MouseButtonsDictionary.OnlyOneButtonDictionary);
            Register(TextOperators, TextOperatorDictionary.Dictionary);
            Register(CoordinateOperators, CoordinateOperatorDictionary.Dictionary);
            Register(DirectionVertical, DirectionVerticalDictionary.Dictionary);
            Register(ExtendedDirectionVertical, DirectionVerticalDictionary.ExtendedDictionary);
            Register(VariableScope, VariableScopeDictionary.Dictionary);
            Register(NumberTypes, NumberTypeDictionary.Dictionary);
            Register(ImageRecognitionPixelPrecisions, ImageRecognitionPrecisionDictionary.PixelPrecisionDictionary);
            Register(ImageRecognitionColorPrecisions, ImageRecognitionPrecisionDictionary.ColorPrecisionDictionary);
            Register(ImageRecognitionScalePrecisions, ImageRecognitionPrecisionDictionary.ColorPrecisionDictionary);
            Register(KeySpeed, KeySpeedDictionary.Dictionary);
            Register(UploadSource, UploadSourceDictionary.Dictionary);
            Register(MouseSpeed, MouseSpeedDictionary.Dictionary);
            Register(InputTextMethod, InputTextMethodDictionary.Dictionary);
            Register(Filter, FilterDictionary.Dictionary);
            Register(FullFilter, FilterDictionary.FullDictionary);
            Register(SearchTextPattern, SearchTextPatternDictionary.Dictionary);
            Register(GetSelectionResult, GetSelectionResultDictionary.Dictionary);
            Register(SetUIElementValue, PatternMethodsDictionary.SetValueDictionary);
            Register(ClickAndInvokePattern, PatternMethodsDictionary.ClickAndInvokeDictionary);
            Register(SelectPattern, PatternMethodsDictionary.SelectDictionary);
            Register(CompareFilter, FilterDictionary.CompareDictionary);
            Register(WebDropdownDictionary, FilterDictionary.WebDropdownDictionary);
            Register(UseOccurrence, UseOccurrenceDictionary.Dictionary);
            Register(DateTimeOperators, DateTimeOperatorDictionary.Dictionary);
            Register(HttpRequestMethod, HttpRequestMethodDictionary.Dictionary);
            Register(StartAction, StartActionDictionary.FullDictionary);
            Register(CloseWindowsActions, StartActionDictionary.ActionsDictionary);
            Register(ReadRowMethod, ReadRowMethodDictionary.Dictionary);
            Register(BreakIterationType, BreakIterationTypeDictionary.Dictionary);
            Register(CommandLineMethod, CommandLineMethodDictionary.Dictionary);
            Register(RegularExpressionMethod, RegularExpressionMethodDictionary.Dictionary);
            Register(WebBrowser, WebBrowserDictionary.Dictionary);
            // Reading ChromeDictionary builds it from the emulated device list on first access, so
            // creating the repository also loads those devices.
            Register(BrowserMode, BrowserModeDictionary.ChromeDictionary);
            Register(WindowMode, WindowModeDictionary.Dictionary);
            Register(GetCookieMode, GetWebCookieModeDictionary.Dictionary);
            Register(ClearCookieMode, ClearWebCookieModeDictionary.Dictionary);
            Register(HandleWebAlertMode, HandleWebAlertModeDictionary.Dictionary);
            Register(WebNavigationMode, WebNavigationModeDictionary.Dictionary);
            Register(SetWebDropdown, SetWebDropdownDictionary.Dictionary);
            Register(GetWebWindowMethod, GetWebWindowMethodDictionary.Dictionary);
            Register(InvokeUIElementMethod, InvokeUIElementMethodDictionary.Dictionary);
            Register(DockPosition, DockPositionDictionary.Dictionary);
            Register(ScrollAmount, ScrollAmountDictionary.Dictionary);
            Register(WindowVisualState, WindowVisualStateDictionary.Dictionary);
            Register(StartListeningType, StartListeningTypeDictionary.Dictionary);
            Register(PatternMethods, PatternMethodsDictionary.Dictionary);
            Register(OcrLanguage, OcrLanguageDictionary.Dictionary);
            Register(OcrConcurrency, OcrConcurrencyDictionary.Dictionary);
            Register(UseDesktopWindowSourceType, UseDesktopWindowSourceTypeDictionary.Dictionary);
            Register(UseDesktopWindowMethod, UseDesktopWindowMethodDictionary.Dictionary);
            Register(UseDesktopWindowCondition, FilterDictionary.UseDesktopWindowDictionary);
            Register(GetUpdateDesktopWindowMethod, GetUpdateDesktopUIWindowMethodDictionary.Dictionary);
            Register(GetCloseDesktopWindowMethod, GetCloseDesktopUIWindowMethodDictionary.Dictionary);
        }

        //static methods
        public static bool RegisterDictionary(string key, ILDictionary dictionary, bool overrideExisted = false)
        {
            // These static shortcuts create the shared instance on first use.
            return Instance.Register(key, dictionary, overrideExisted);
        }
        public static ILDictionary GetDictionary(string key)
        {
            return Instance.Get(key);
        }
        public static TDictionary GetDictionary<TDictionary>(string key) where TDictionary : class, ILDictionary
        {
            return Instance.Get<TDictionary>(key);
        }
    }
}

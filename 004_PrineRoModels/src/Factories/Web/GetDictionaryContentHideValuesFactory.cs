using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Dictionaries.Library;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.Web.MobileEmulation;

namespace PrineRo.Models.Factories.Web
{
    /// <summary>
    /// Maps each option type's key to the choices of that option and, for each choice, the keys of
    /// the step's settings to hide. Each map is built at most once and then handed out again on
    /// every later call.
    /// </summary>
    public class GetDictionaryContentHideValuesFactory
    {
        private static GetDictionaryContentHideValuesFactory _instance;

        /// <summary>
        /// These caches are static and filled from the first model seen for each option type. Later
        /// models with the same key get that first map back, even if their FlowProperties differ.
        /// </summary>
        private static Dictionary<string, List<string>> webCookieBlock;
        private static Dictionary<string, List<string>> clearWebCookieBlock;
        private static Dictionary<string, List<string>> readRowBlockBlock;
        private static Dictionary<string, List<string>> httpRequestBlock;
        private static Dictionary<string, List<string>> webNavigationTypeBlock;
        private static Dictionary<string, List<string>> webDropdownFilterBlock;
        private static Dictionary<string, List<string>> searchTextPatternBlock;
        private static Dictionary<string, List<string>> getSelectionResultBlock;
        private static Dictionary<string, List<string>> setUIElementValueBlock;
        private static Dictionary<string, List<string>> browserModeBlock;
        private static Dictionary<string, List<string>> clickAndInvokeValueBlock;
        private static Dictionary<string, List<string>> selectItemBlock;
        private static Dictionary<string, List<string>> filterTextBlock;
        private static Dictionary<string, List<string>> filterNumberBlock;
        private static Dictionary<string, List<string>> scrollBlock;
        private static Dictionary<string, List<string>> useOccuranceBlock;
        private static Dictionary<string, List<string>> regularExpressionMethodBlock;
        private static Dictionary<string, List<string>> handleWebAlertBlock;
        private static Dictionary<string, List<string>> patternMethodsBlock;
        private static Dictionary<string, List<string>> useDesktopWindowMethodsBlock;

        /// <summary>
        /// Created on first use by Get. Registration runs inside the constructor, so the lookup is
        /// complete before any key is resolved.
        /// </summary>
        private static GetDictionaryContentHideValuesFactory Instance => _instance ?? (_instance = new GetDictionaryContentHideValuesFactory());

        /// <summary>
        /// Keyed by the option type's key string. Each value builds, or returns from cache, the
        /// choice-to-hidden-keys map for that type.
        /// </summary>
        private readonly Dictionary<string, Func<DictionaryContentBlockFlowProperty, Dictionary<string, List<string>>>> _dictionary = new Dictionary<string, Func<DictionaryContentBlockFlowProperty, Dictionary<string, List<string>>>>();

        /// <summary>
        /// Each key must be registered only once. Dictionary.Add throws on a duplicate, which would
        /// abort the constructor and leave Instance unusable.
        /// </summary>
        private GetDictionaryContentHideValuesFactory()
        {
            Register(DictionaryContentBlockFlowPropertyKeys.BrowserModeBlock, GetBrowserModeValueBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.UseOccuranceBlock, GetUseOccuranceBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.RegularExpressionMethodBlock, GetRegularExpressionMethodBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.ScrollBlock, GetScrollBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.FilterTextBlock, GetFilterTextBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.FilterNumberBlock, GetFilterNumberBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.SearchTextPatternBlock, GetSearchTextPatternBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.GetSelectionResultBlock, GetSelectionResultBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.SetUIElementValueBlock, GetSetUIElementValueBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.ClickAndInvokePatternBlock, GetClickAndInvokeValueBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.SelectPatternBlock, GetSelectItemBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.ReadRowBlock, GetReadRowBlockBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.HttpRequestBlock, GetHttpRequestBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.GetWebCookieBlock, GetWebCookieBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.ClearWebCookieBlock, GetClearWebCookieBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.HandleWebAlertBlock, GetHandleWebAlertBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.WebNavigationTypeBlock, GetWebNavigationTypeBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.WebDropdownFilterBlock, GetWebDropdownFilterBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.PatternMethodsBlock, GetPatternMethodsBlock);
            Register(DictionaryContentBlockFlowPropertyKeys.UseDesktopWindowMethodsBlock, GetUseDesktopWindowMethodsBlock);
        }

        /// <summary>
        /// Returns the map for the option type named by model.Key. The caller gets the cached
        /// instance, not a copy, so any change the caller makes to it shows up in every later
        /// result for that type.
        /// </summary>
        public static Dictionary<string, List<string>> Get(DictionaryContentBlockFlowProperty model)
        {
            // A null model or an unregistered key yields a new empty map, meaning nothing is
            // hidden. That empty map is not cached.
            if (model == null) return new Dictionary<string, List<string>>();
            return !Instance._dictionary.ContainsKey(model.Key) ? new Dictionary<string, List<string>>() : Instance._dictionary[model.Key](model);
        }

        private Dictionary<string, List<string>> GetWebCookieBlock(DictionaryContentBlockFlowProperty model)
        {
            // The hide lists are fixed and do not read the model. They name settings that may or
            // may not be present in a given step.
            return webCookieBlock ?? (webCookieBlock = GetWebCookieBlockDictionary(model));
        }

        private Dictionary<string, List<string>> GetWebCookieBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            return new Dictionary<string, List<string>>()
            {
                {"Named cookie", new List<string>()
                {
                    SignalFlowPropertyKeys.Source.Key,
                    SignalFlowPropertyKeys.Completed.Key
                }},
                {"All cookies", new List<string>()
                {
                    TypeTextBlockFlowPropertyKeys.Headers.Key
                }}
            };
        }

        private Dictionary<string, List<string>> GetClearWebCookieBlock(DictionaryContentBlockFlowProperty model)
        {
            return clearWebCookieBlock ?? (clearWebCookieBlock = GetClearWebCookieBlockDictionary(model));
        }

        private Dictionary<string, List<string>> GetClearWebCookieBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            // Every setting except the one keyed by DictionaryKey. That one is never hidden.
            var contentFlowPropertyList = model.FlowProperties
                .Where(c => c.Key != model.DictionaryKey).Select(c => c.Key)
                .ToList();

            return new Dictionary<string, List<string>>
            {
                {
                    "All cookies",
                    contentFlowPropertyList
                }
            };
        }

        private Dictionary<string, List<string>> GetReadRowBlockBlock(DictionaryContentBlockFlowProperty model)
        {
            return readRowBlockBlock ?? (readRowBlockBlock = GetReadRowBlockBlockDictionary(model));
        }

        /// <summary>
        /// "First" hides every other setting. "RowIndex" and "Iterate" each hide a fixed pair of
        /// keys, whether or not the step has them.
        /// </summary>
        private Dictionary<string, List<string>> GetReadRowBlockBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            var contentFlowPropertyList = model.FlowProperties
                .Where(c => c.Key != model.DictionaryKey).Select(c => c.Key)
                .ToList();

            return new Dictionary<string, List<string>>
            {
                {
                    "First",
                    contentFlowPropertyList
                },
                {
                    "RowIndex",
                    new List<string>
                    {
                        NumberFlowPropertyKeys.CurrentIndex.Key,
                        SignalFlowPropertyKeys.Completed.Key,
                    }
                },
                {
                    "Iterate", new List<string>
                    {
                        SignalFlowPropertyKeys.NotFound.Key,
                        NumberFlowPropertyKeys.RowIndex.Key,
                    }
                }
            };
        }
         
        private Dictionary<string, List<string>> GetHttpRequestBlock(DictionaryContentBlockFlowProperty model)
        {
            return httpRequestBlock ?? (httpRequestBlock = GetHttpRequestBlockDictionary(model));
        }

        private Dictionary<string, List<string>> GetHttpRequestBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            var dictionaryHideValues = new Dictionary<string, List<string>>();
            // Lazy query. It is only enumerated by the ToList on the hidepropertyKeys line.
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey);
            const string descriptionGet = "GET";
            const string descriptionDelete = "DELETE";
            var choices = new List<string>() { descriptionGet, descriptionDelete };
            var hidepropertyKeys = contentFlowPropertyList.Select(c => c.Key).ToList();
            // Both choices are given the same list instance, so a change made through one is seen
            // through the other.
            choices.ForEach(c => dictionaryHideValues.Add(c, hidepropertyKeys));

            return dictionaryHideValues;
        }

        private Dictionary<string, List<string>> GetWebNavigationTypeBlock(DictionaryContentBlockFlowProperty model)
        {
            return webNavigationTypeBlock ?? (webNavigationTypeBlock = GetWebNavigationTypeBlockDictionary(model));
        }

        private Dictionary<string, List<string>> GetWebNavigationTypeBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            var dictionaryHideValues = new Dictionary<string, List<string>>();
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey);
            const string descriptionGoBack = "Go back";
            const string descriptionGoForward = "Go forward";
            const string descriptionRefresh = "Refresh page";
            var choices = new List<string>() { descriptionGoBack, descriptionGoForward, descriptionRefresh };
            var hidepropertyKeys = contentFlowPropertyList.Select(c => c.Key).ToList();
            // All three navigation choices share a single list that hides every setting except the
            // selector.
            choices.ForEach(c => dictionaryHideValues.Add(c, hidepropertyKeys));

            return dictionaryHideValues;
        }

        private Dictionary<string, List<string>> GetWebDropdownFilterBlock(DictionaryContentBlockFlowProperty model)
        {
            return webDropdownFilterBlock ?? (webDropdownFilterBlock = GetWebDropdownFilterBlockDictionary(model));
        }

        private Dictionary<string, List<string>> GetWebDropdownFilterBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            var dictionaryHideValues = new Dictionary<string, List<string>>();
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey);
            const string descriptionSetByIndex = "Set by index";
            var choices = new List<string>() { descriptionSetByIndex };
            var hidepropertyKeys = contentFlowPropertyList.Select(c => c.Key).ToList();
            // Only "Set by index" is listed. Any other choice of this option gets no entry and
            // hides nothing.
            choices.ForEach(c => dictionaryHideValues.Add(c, hidepropertyKeys));

            return dictionaryHideValues;
        }

        private Dictionary<string, List<string>> GetSearchTextPatternBlock(DictionaryContentBlockFlowProperty model)
        {
            // Uses the same builder as the text and number filters but keeps its own cache. It is
            // therefore built from the first model of this type, not from a filter's model.
            return searchTextPatternBlock ?? (searchTextPatternBlock = GetFilterBlockDictionary(model));
        }

        private Dictionary<string, List<string>> GetSelectionResultBlock(DictionaryContentBlockFlowProperty model)
        {
            return getSelectionResultBlock ?? (getSelectionResultBlock = GetSelectionResultDictionary(model));
        }

        private Dictionary<string, List<string>> GetSelectionResultDictionary(DictionaryContentBlockFlowProperty model)
        {
            // Filters out the DictionaryKey setting. "No Filter" then hides every remaining
            // setting.
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey);
            const string descriptionNoFilter = "No Filter";

            return new Dictionary<string, List<string>>
            {
                {
                    descriptionNoFilter,
                    contentFlowPropertyList.Select(c => c.Key).ToList()
                }
            };
        }


        private Dictionary<string, List<string>> GetSetUIElementValueBlock(DictionaryContentBlockFlowProperty model)
        {
            return setUIElementValueBlock ?? (setUIElementValueBlock = GetSetUIElementValueDictionary(model));
        }
        private Dictionary<string, List<string>> GetSetUIElementValueDictionary(DictionaryContentBlockFlowProperty model)
        {
            // Enumerated once per entry below. Each choice hides everything except its own value
            // setting.
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey);

            // Example: settings keyed K, SetRangeValue, Text with DictionaryKey K give
            // "RangeValuePattern_SetValue" → [Text] and "ValuePattern_SetValue" → [SetRangeValue].
            return new Dictionary<string, List<string>>
            {
                {
                    "RangeValuePattern_SetValue",
                    contentFlowPropertyList.Where(it => it.Key != NumberFlowPropertyKeys.SetRangeValue.Key).Select(c => c.Key).ToList()
                },
                {
                    "ValuePattern_SetValue",
                    contentFlowPropertyList.Where(it => it.Key != TypeTextBlockFlowPropertyKeys.Text.Key).Select(c => c.Key).ToList()
                },
            };
        }

        private Dictionary<string, List<string>> GetBrowserModeValueBlock(DictionaryContentBlockFlowProperty model)
        {
            return browserModeBlock ?? (browserModeBlock = GetBrowserModeDictionary(model));
        }

        private Dictionary<string, List<string>> GetBrowserModeDictionary(DictionaryContentBlockFlowProperty model)
        {
            const string descriptionDesktop = "Desktop";
            // "Desktop" and every emulated device hide the same setting list. All of them share
            // one list instance.
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey).ToList().Select(c => c.Key).ToList();
            var dictionary = new Dictionary<string, List<string>> { { descriptionDesktop, contentFlowPropertyList } };
            // The emulated device keys must be distinct and none may equal "Desktop".
            // Dictionary.Add throws ArgumentException on a duplicate, and then nothing is cached,
            // so the next call tries again and throws again.
            foreach (var device in ChromeEmulatedDevices.Instance.Devices)
            {
                dictionary.Add(device.Key, contentFlowPropertyList);
            }

            return dictionary;
        }

        private Dictionary<string, List<string>> GetClickAndInvokeValueBlock(DictionaryContentBlockFlowProperty model)
        {
            return clickAndInvokeValueBlock ?? (clickAndInvokeValueBlock = GetClickAndInvokeValueDictionary(model));
        }

        private Dictionary<string, List<string>> GetClickAndInvokeValueDictionary(DictionaryContentBlockFlowProperty model)
        {
            // "Click" leaves only MouseButton visible. "InvokePattern_Invoke" hides every setting.
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey).ToList();

            return new Dictionary<string, List<string>>
            {
                {
                    "Click",
                    contentFlowPropertyList.Where(it => it.Key != DictionaryFlowPropertyKeys.MouseButton.Key).Select(c => c.Key).ToList()
                },
                {
                    "InvokePattern_Invoke",
                    contentFlowPropertyList.Select(c => c.Key).ToList()
                },
            };
        }

        private Dictionary<string, List<string>> GetSelectItemBlock(DictionaryContentBlockFlowProperty model)
        {
            return selectItemBlock ?? (selectItemBlock = GetSelectItemDictionary(model));
        }

        private Dictionary<string, List<string>> GetSelectItemDictionary(DictionaryContentBlockFlowProperty model)
        {
            // Each of the three selection choices gets its own copy of the full hide list.
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey).ToList();

            return new Dictionary<string, List<string>>
            {
                {
                    "SelectionItemPattern_Select",
                    contentFlowPropertyList.Select(c => c.Key).ToList()
                },
                {
                    "SelectionItemPattern_AddToSelection",
                    contentFlowPropertyList.Select(c => c.Key).ToList()
                },
                {
                    "SelectionItemPattern_RemoveFromSelection",
                    contentFlowPropertyList.Select(c => c.Key).ToList()
                }
            };
        }

        private Dictionary<string, List<string>> GetFilterTextBlock(DictionaryContentBlockFlowProperty model)
        {
            // Text and number filters share one builder but keep separate caches. Each is filled
            // from the first model of its own type.
            return filterTextBlock ?? (filterTextBlock = GetFilterBlockDictionary(model));
        }

        private Dictionary<string, List<string>> GetFilterNumberBlock(DictionaryContentBlockFlowProperty model)
        {
            return filterNumberBlock ?? (filterNumberBlock = GetFilterBlockDictionary(model));
        }

        /// <summary>
        /// Only the "No Filter" choice hides anything. It hides every setting except the
        /// DictionaryKey one.
        /// </summary>
        private Dictionary<string, List<string>> GetFilterBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey);
            const string descriptionNoFilter = "No Filter";

            return new Dictionary<string, List<string>>
            {
                {
                    descriptionNoFilter,
                    contentFlowPropertyList.Select(c => c.Key).ToList()
                }
            };
        }

        private Dictionary<string, List<string>> GetScrollBlock(DictionaryContentBlockFlowProperty model)
        {
            return scrollBlock ?? (scrollBlock = GetScrollBlockDictionary(model));
        }

        private Dictionary<string, List<string>> GetScrollBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            // Only "None" hides settings. Any other scroll choice has no entry, so all settings
            // stay visible.
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey);
            const string descriptionNone = "None";

            return new Dictionary<string, List<string>>
            {
                {
                    descriptionNone,
                    contentFlowPropertyList.Select(c => c.Key).ToList()
                }
            };
        }

        private Dictionary<string, List<string>> GetUseOccuranceBlock(DictionaryContentBlockFlowProperty model)
        {
            return useOccuranceBlock ?? (useOccuranceBlock = GetUseOccuranceBlockDictionary(model));
        }

        /// <summary>
        /// Choices "1" to "5" all hide every non-selector setting. They share one list, so a change
        /// made through one is seen through all five.
        /// </summary>
        private Dictionary<string, List<string>> GetUseOccuranceBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            var dictionaryHideValues = new Dictionary<string, List<string>>();
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey);
            const string descriptionOne = "1";
            const string descriptionTwo = "2";
            const string descriptionThree = "3";
            const string descriptionFour = "4";
            const string descriptionFive = "5";
            var choices = new List<string>() { descriptionOne, descriptionTwo, descriptionThree, descriptionFour, descriptionFive };
            var hidepropertyKeys = contentFlowPropertyList.Select(c => c.Key).ToList();

            choices.ForEach(c => dictionaryHideValues.Add(c, hidepropertyKeys));

            return dictionaryHideValues;
        }
        private Dictionary<string, List<string>> GetRegularExpressionMethodBlock(DictionaryContentBlockFlowProperty model)
        {
            return regularExpressionMethodBlock ?? (regularExpressionMethodBlock = GetRegularExpressionMethodBlockDictionary(model));
        }

        /// <summary>
        /// Fixed lists that do not read the model. "Replace" hides the occurrence option together
        /// with the NotFound and Count keys. "Match" and "Split" hide only Replacement.
        /// </summary>
        private Dictionary<string, List<string>> GetRegularExpressionMethodBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            const string descriptionMatch = "Match";
            const string descriptionSplit = "Split";
            const string descriptionReplace = "Replace";

            return new Dictionary<string, List<string>>()
            {
                {descriptionMatch, new List<string> {TextFlowPropertyKeys.Replacement.Key}},
                {descriptionSplit, new List<string> {TextFlowPropertyKeys.Replacement.Key}},
                {
                    descriptionReplace, new List<string>
                    {
                        DictionaryContentBlockFlowPropertyKeys.UseOccuranceBlock.Key,
                        SignalFlowPropertyKeys.NotFound.Key,
                        NumberFlowPropertyKeys.Count.Key
                    }
                }
            };
        }

        private Dictionary<string, List<string>> GetHandleWebAlertBlock(DictionaryContentBlockFlowProperty model)
        {
            return handleWebAlertBlock ?? (handleWebAlertBlock = GetHandleWebAlertBlockDictionary(model));
        }

        private Dictionary<string, List<string>> GetHandleWebAlertBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            // "Accept" and "Dismiss" share this list and hide every non-selector setting. The
            // other two choices hide only the keys they name.
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey).Select(c => c.Key).ToList();
            const string descriptionAccept = "Accept";
            const string descriptionDismiss = "Dismiss";
            const string descriptionAuthenticate = "Authenticate";
            const string descriptionSendText = "Send text";

            return new Dictionary<string, List<string>>()
            {
                {descriptionAccept, contentFlowPropertyList},
                {descriptionDismiss, contentFlowPropertyList},
                {descriptionAuthenticate, new List<string>
                {
                    TypeTextBlockFlowPropertyKeys.Text.Key
                }},
                {descriptionSendText, new List<string>
                {
                    TextFlowPropertyKeys.Name.Key,
                    TextFlowPropertyKeys.Password.Key
                }},

            };
        }

        private Dictionary<string, List<string>> GetPatternMethodsBlock(DictionaryContentBlockFlowProperty model)
        {
            return patternMethodsBlock ?? (patternMethodsBlock = GetPatternMethodsBlockDictionary(model));
        }
        /// <summary>
        /// Static because it reads nothing from the instance. Its result is still cached through
        /// patternMethodsBlock.
        /// </summary>
        private static Dictionary<string, List<string>> GetPatternMethodsBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey).Select(c => c.Key).ToList();

            // For a pattern method, returns the full hide list minus the keys that method needs.
            List<string> HideMatch(string dicKey)
            {
                List<string> Remove(string[] keys)
                {
                    // Works on a copy so that removals never reach the shared
                    // contentFlowPropertyList. List.Remove drops only the first match and ignores
                    // keys that are absent.
                    var hiddenKeys = contentFlowPropertyList.ToList();
                    foreach (var key in keys)
                        hiddenKeys.Remove(key);

                    return hiddenKeys;
                }

                // Methods not listed here fall to the default and hide every non-selector setting.
                switch (dicKey)
                {
                    case "DockPattern_SetDockPosition": return Remove(new[] { DictionaryFlowPropertyKeys.DockPosition.Key });
                    case "MultipleViewPattern_SetCurrentView": return Remove(new[] { NumberFlowPropertyKeys.SetCurrentView.Key });
                    case "RangeValuePattern_SetValue": return Remove(new[] { NumberFlowPropertyKeys.SetRangeValue.Key });
                    case "ScrollPattern_Scroll": return Remove(new[] { DictionaryFlowPropertyKeys.HorizontalAmount.Key, DictionaryFlowPropertyKeys.VerticalAmount.Key });
                    // Horizontal and vertical scroll both keep ScrollAmount visible.
                    case "ScrollPattern_ScrollHorizontal": return Remove(new[] { DictionaryFlowPropertyKeys.ScrollAmount.Key });
                    case "ScrollPattern_ScrollVertical": return Remove(new[] { DictionaryFlowPropertyKeys.ScrollAmount.Key });
                    case "ScrollPattern_SetScrollPercent": return Remove(new[] { NumberFlowPropertyKeys.HorizontalPercentAmount.Key, NumberFlowPropertyKeys.VerticalPercentAmount.Key });
                    case "TransformPattern_Move": return Remove(new[] { PositionBlockFlowPropertyKeys.Position.Key });
                    case "TransformPattern_Resize": return Remove(new[] { PositionBlockFlowPropertyKeys.Size.Key });
                    case "TransformPattern_Rotate": return Remove(new[] { NumberFlowPropertyKeys.Degrees.Key });
                    case "WindowPattern_SetWindowVisualState": return Remove(new[] { DictionaryFlowPropertyKeys.WindowVisualState.Key });
                    case "ValuePattern_SetValue": return Remove(new[] { TextFlowPropertyKeys.SetValue.Key });
                    case "LegacyIAccessiblePattern_Select": return Remove(new[] { NumberFlowPropertyKeys.LegacySelect.Key });
                    case "LegacyIAccessiblePattern_SetValue": return Remove(new[] { TextFlowPropertyKeys.SetValue.Key });
                    case "SynchronizedInputPattern_StartListening": return Remove(new[] { DictionaryFlowPropertyKeys.StartListeningType.Key });
                    case "Click": return Remove(new[] { DictionaryFlowPropertyKeys.MouseButton.Key, DictionaryFlowPropertyKeys.MouseSpeed.Key });
                    case "Hover": return Remove(new[] { DictionaryFlowPropertyKeys.MouseSpeed.Key });
                    // Returns the shared list itself, not a copy. Every method that reaches the
                    // default therefore holds the same instance.
                    default: return contentFlowPropertyList;
                }
            }

            // One entry per key of PatternMethodsDictionary.Dictionary. Those keys are already
            // unique, so ToDictionary cannot hit a duplicate.
            return PatternMethodsDictionary.Dictionary.Keys
                .ToDictionary(c => c, HideMatch);
        }

        private Dictionary<string, List<string>> GetUseDesktopWindowMethodsBlock(DictionaryContentBlockFlowProperty model)
        {
            return useDesktopWindowMethodsBlock ?? (useDesktopWindowMethodsBlock = GetUseDesktopWindowMethodsBlockDictionary(model));
        }
        private Dictionary<string, List<string>> GetUseDesktopWindowMethodsBlockDictionary(DictionaryContentBlockFlowProperty model)
        {
            // Each choice hides everything except the keys passed to HideMatch.
            var contentFlowPropertyList = model.FlowProperties.Where(c => c.Key != model.DictionaryKey).Select(c => c.Key).ToList();
            const string descriptionActive = "Active";
            const string descriptionElement = "Element";
            const string descriptionDefine = "Define";

            List<string> HideMatch(string[] keys)
            {
                // Copies before removing, so each choice's list is independent of the others and
                // of contentFlowPropertyList.
                var hiddenKeys = contentFlowPropertyList.ToList();
                foreach (var key in keys)
                    hiddenKeys.Remove(key);

                return hiddenKeys;
            }

            return new Dictionary<string, List<string>>
            {
                {descriptionActive, HideMatch(new[] { BooleanNumberBlockFlowPropertyKeys.NoMovement.Key})},
                {descriptionElement, HideMatch(new[] { SignalFlowPropertyKeys.Source.Key})},
                {descriptionDefine, HideMatch(new[] { UseDesktopWindowMethodsBlockFlowPropertyKeys.UseDesktopWindowMethodsBlock.Key, DictionaryContentBlockFlowPropertyKeys.UseOccuranceBlock.Key, })},
            };
        }

        /// <summary>
        /// Registers under key.Key, the same string that Get reads from model.Key.
        /// </summary>
        private void Register(DictionaryContentBlockFlowPropertyKeys key, Func<DictionaryContentBlockFlowProperty, Dictionary<string, List<string>>> factoryMethod)
        {
            _dictionary.Add(key.Key, factoryMethod);
        }
    }
}

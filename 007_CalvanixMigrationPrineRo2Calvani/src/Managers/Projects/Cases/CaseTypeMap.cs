using Calvanix.Common.Constants;
using Calvanix.Migration.PrineRo2Calvanix.Extensions;
using Calvanix.Models.Models.Abstractions.FlowProperties;
using Calvanix.Models.Models.BuildingBlocks.Code;
using Calvanix.Models.Models.BuildingBlocks.DataDriven;
using Calvanix.Models.Models.BuildingBlocks.DesktopUIElements;
using Calvanix.Models.Models.BuildingBlocks.Find;
using Calvanix.Models.Models.BuildingBlocks.Debugging;
using Calvanix.Models.Models.BuildingBlocks.Generators;
using Calvanix.Models.Models.BuildingBlocks.Keyboard;
using Calvanix.Models.Models.BuildingBlocks.Logic;
using Calvanix.Models.Models.BuildingBlocks.Miscellaneous;
using Calvanix.Models.Models.BuildingBlocks.Module;
using Calvanix.Models.Models.BuildingBlocks.Mouse;
using Calvanix.Models.Models.BuildingBlocks.SetValue;
using Calvanix.Models.Models.BuildingBlocks.Variables;
using Calvanix.Models.Models.BuildingBlocks.Web;
using Calvanix.Models.Models.Cases;
using Calvanix.Models.Models.FlowProperties;
using Calvanix.Models.Models.FlowProperties.BlockFlowProperties;
using Calvanix.Models.Models.FlowProperties.DataTypeFlowProperties;
using Calvanix.Models.Models.FlowProperties.DynamicFlowProperties;
using PrineRo.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanix.Models.Models.Abstractions.BuildingBlocks;
using Calvanix.Models.Models.LDataTypes;
using Newtonsoft.Json.Linq;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases
{
    /// <summary>
    /// Maps type names found in serialized old-format flows to the names the new model expects.
    /// Every table is filled once, when the class is first used. A duplicate key in any initializer
    /// throws ArgumentException there, which surfaces as a TypeInitializationException on every
    /// later use of the class. All lookups are exact and case-sensitive with the default string
    /// comparer. A name missing from every table is left in the JSON unchanged; nothing here throws
    /// for it.
    /// </summary>
    internal static class CaseTypeMap
    {
        /// <summary>
        /// Keys are bare namespace-qualified names with no assembly part. This is the form in which
        /// old value type names appear as the string contents of "Value" properties, not as "$type"
        /// entries. MapFlowchart swaps such a string for the new type's short JSON name. A "Value"
        /// string that includes an assembly suffix matches none of these keys and stays as it is.
        /// </summary>
        public static readonly Dictionary<string, string> LSignalValueMapper
            = new Dictionary<string, string>
            {
                {
                    "PrineRo.Models.Models.LDataTypes.LCodeCSharp",
                    typeof(LCodeCSharp).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDesktopElement",
                    typeof(LDesktopElement).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDesktopUIInspector",
                    typeof(LDesktopUIInspector).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LWebElement",
                    typeof(LWebElement).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LWebInspector",
                    typeof(LWebInspector).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LFile",
                    typeof(LFile).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LImageCollection",
                    typeof(LImageCollection).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LTime",
                    typeof(LTime).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDate",
                    typeof(LDate).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LArea",
                    typeof(LArea).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LBoolean",
                    typeof(LBoolean).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDateTime",
                    typeof(LDateTime).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDictionary",
                    typeof(LDictionary).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LImage",
                    typeof(LImage).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LList",
                    typeof(LList).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LNumber",
                    typeof(LNumber).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LPosition",
                    typeof(LPosition).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LSignal",
                    typeof(LSignal).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LText",
                    typeof(LText).GetJsonShortName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LType",
                    typeof(LType).GetJsonShortName()
                },
            };

        /// <summary>
        /// Keys use the "Namespace.Type, Assembly" form that Json.NET writes into "$type". Both
        /// mapping methods consult this table last, only after the flowchart and flow-property
        /// tables have missed. Old LImageCollectionEntity maps to the new LImageCollection, so the
        /// source and target names differ here. Its bare-name counterpart in LSignalValueMapper is
        /// keyed on LImageCollection instead.
        /// </summary>
        private static readonly Dictionary<string, string> LSignalTypeMapper
            = new Dictionary<string, string>
            {
                {
                    "PrineRo.Models.Models.LDataTypes.LCodeCSharp, PrineRo.Models",
                    typeof(LCodeCSharp).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDesktopElement, PrineRo.Models",
                    typeof(LDesktopElement).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDesktopUIInspector, PrineRo.Models",
                    typeof(LDesktopUIInspector).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LWebElement, PrineRo.Models",
                    typeof(LWebElement).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LWebInspector, PrineRo.Models",
                    typeof(LWebInspector).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LFile, PrineRo.Models",
                    typeof(LFile).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LImageCollectionEntity, PrineRo.Models",
                    typeof(LImageCollection).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LTime, PrineRo.Models",
                    typeof(LTime).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDate, PrineRo.Models",
                    typeof(LDate).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LArea, PrineRo.Models",
                    typeof(LArea).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LBoolean, PrineRo.Models",
                    typeof(LBoolean).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDateTime, PrineRo.Models",
                    typeof(LDateTime).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LDictionary, PrineRo.Models",
                    typeof(LDictionary).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LImage, PrineRo.Models",
                    typeof(LImage).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LList, PrineRo.Models",
                    typeof(LList).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LNumber, PrineRo.Models",
                    typeof(LNumber).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LPosition, PrineRo.Models",
                    typeof(LPosition).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LSignal, PrineRo.Models",
                    typeof(LSignal).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LText, PrineRo.Models",
                    typeof(LText).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.LDataTypes.LType, PrineRo.Models",
                    typeof(LType).GetJsonName()
                },
            };

        /// <summary>
        /// Keyed by old CLR types rather than by strings. Each tuple pairs the new type's JSON name
        /// with its FlowPropertyEnum member. The string-based mapping methods below do not read
        /// this table. It covers the same old types as FlowPropertiesNameMapper except ConnectorM
        /// and FlowPropertyBase. Keep the two in step when adding or removing a property type.
        /// </summary>
        public static readonly Dictionary<Type, (string, FlowPropertyEnum)> FlowPropertiesTypeMapper
            = new Dictionary<Type, (string, FlowPropertyEnum)>
            {
                {
                    typeof(PrineRo.Models.Models.FlowProperties.ModuleHeaderFlowProperty),
                    (typeof(Models.Models.FlowProperties.ModuleHeaderFlowProperty).GetJsonName(), FlowPropertyEnum.ModuleHeader)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.NumberGroupSeparatorFlowProperty),
                    (typeof(Models.Models.FlowProperties.NumberGroupSeparatorFlowProperty).GetJsonName(), FlowPropertyEnum.NumberGroupSeparator)
                },

                #region Abstractions

                {
                    typeof(PrineRo.Models.Models.FlowProperties.CommentFlowProperty),
                    (typeof(Models.Models.FlowProperties.CommentFlowProperty).GetJsonName(), FlowPropertyEnum.Comment)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.HeaderFlowProperty),
                    (typeof(Models.Models.FlowProperties.HeaderFlowProperty).GetJsonName(), FlowPropertyEnum.Header)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.ModuleInputFlowProperty),
                    (typeof(Models.Models.FlowProperties.ModuleInputFlowProperty).GetJsonName(), FlowPropertyEnum.ModuleInput)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.ModuleOutputFlowProperty),
                    (typeof(Models.Models.FlowProperties.ModuleOutputFlowProperty).GetJsonName(), FlowPropertyEnum.ModuleOutput)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.SliderFlowProperty),
                    (typeof(Models.Models.FlowProperties.SliderFlowProperty).GetJsonName(), FlowPropertyEnum.Slider)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.TypeSelectorFlowProperty),
                    (typeof(Models.Models.FlowProperties.TypeSelectorFlowProperty).GetJsonName(), FlowPropertyEnum.TypeSelector)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DynamicFlowProperties.ColumnFlowProperty),
                    (typeof(Models.Models.FlowProperties.DynamicFlowProperties.ColumnFlowProperty).GetJsonName(), FlowPropertyEnum.Column)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DynamicFlowProperties.TextFieldFlowProperty),
                    (typeof(Models.Models.FlowProperties.DynamicFlowProperties.TextFieldFlowProperty).GetJsonName(), FlowPropertyEnum.TextField)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.AppNameTextBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.AppNameTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.AppNameTextBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.AppNameTextFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.AppNameTextFlowProperty).GetJsonName(), FlowPropertyEnum.AppNameText)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FilterableDictionaryFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.FilterableDictionaryFlowProperty).GetJsonName(), FlowPropertyEnum.FilterableDictionary)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.CodeCSharpFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.CodeCSharpFlowProperty).GetJsonName(), FlowPropertyEnum.CodeCSharp)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DesktopElementFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DesktopElementFlowProperty).GetJsonName(), FlowPropertyEnum.DesktopElement)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.GroupedDictionaryFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.GroupedDictionaryFlowProperty).GetJsonName(), FlowPropertyEnum.GroupedDictionary)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedCharFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedCharFlowProperty).GetJsonName(), FlowPropertyEnum.TokenizedChar)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.WebElementFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.WebElementFlowProperty).GetJsonName(), FlowPropertyEnum.WebElement)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.AreaFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.AreaFlowProperty).GetJsonName(), FlowPropertyEnum.Area)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DatabaseConnectionFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DatabaseConnectionFlowProperty).GetJsonName(), FlowPropertyEnum.DatabaseConnection)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DateFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DateFlowProperty).GetJsonName(), FlowPropertyEnum.Date)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.FolderTextBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextFlowProperty).GetJsonName(), FlowPropertyEnum.FolderText)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DataFileFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DataFileFlowProperty).GetJsonName(), FlowPropertyEnum.DataFile)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TabularRangeFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TabularRangeFlowProperty).GetJsonName(), FlowPropertyEnum.TabularRange)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TimeFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TimeFlowProperty).GetJsonName(), FlowPropertyEnum.Time)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DateTimeFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DateTimeFlowProperty).GetJsonName(), FlowPropertyEnum.DateTime)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberResultFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.NumberResultFlowProperty).GetJsonName(), FlowPropertyEnum.NumberResult)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.PositionFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.PositionFlowProperty).GetJsonName(), FlowPropertyEnum.Position)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TextResultFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TextResultFlowProperty).GetJsonName(), FlowPropertyEnum.TextResult)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedTextFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedTextFlowProperty).GetJsonName(), FlowPropertyEnum.TokenizedText)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty).GetJsonName(), FlowPropertyEnum.Boolean)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty).GetJsonName(), FlowPropertyEnum.Dictionary)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.ImageFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.ImageFlowProperty).GetJsonName(), FlowPropertyEnum.Image)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty).GetJsonName(), FlowPropertyEnum.Number)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty).GetJsonName(), FlowPropertyEnum.Signal)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TextFlowProperty),
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TextFlowProperty).GetJsonName(), FlowPropertyEnum.Text)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.FilterableDictionaryContentBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.FilterableDictionaryContentBlockFlowProperty).GetJsonName(), FlowPropertyEnum.FilterableDictionaryContentBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.UseUIWindowDictionaryContentBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.UseUIWindowDictionaryContentBlockFlowProperty).GetJsonName(), FlowPropertyEnum.UseUIWindowDictionaryContentBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.FieldsBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.FieldsBlockFlowProperty).GetJsonName(), FlowPropertyEnum.FieldsBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.UseDesktopWindowMethodBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.UseDesktopWindowMethodBlockFlowProperty).GetJsonName(), FlowPropertyEnum.UseDesktopWindowMethodBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.UseDesktopWindowMethodsBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.UseDesktopWindowMethodsBlockFlowProperty).GetJsonName(), FlowPropertyEnum.UseDesktopWindowMethodsBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DesktopElementBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DesktopElementBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DesktopElementBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DesktopElementExecutePattenBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DesktopElementExecutePattenBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DesktopElementExecutePattenBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DataFileSourceBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DataFileSourceBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DataFileSourceBlock)
                },
                {
                    // The old BaseTypeTextBlockFlowProperty and TypeTextBlockFlowProperty both
                    // carry FlowPropertyEnum.TypeTextBlock. The enum alone therefore cannot tell
                    // which old type an entry came from, although the JSON names differ.
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BaseTypeTextBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BaseTypeTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.TypeTextBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanSignalBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BooleanSignalBlockFlowProperty).GetJsonName(), FlowPropertyEnum.BooleanSignalBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.SwitchBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.SwitchBlockFlowProperty).GetJsonName(), FlowPropertyEnum.SwitchBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.WebElementBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.WebElementBlockFlowProperty).GetJsonName(), FlowPropertyEnum.WebElementBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BooleanBlockFlowProperty).GetJsonName(), FlowPropertyEnum.BooleanBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanTypeTextBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BooleanTypeTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.BooleanTypeTextBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DatabaseBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DatabaseBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DatabaseBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ColumnsBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ColumnsBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ColumnsBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ReadRowFromDatabaseBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ReadRowFromDatabaseBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ReadRowFromDatabaseBlock)
                },
                {
                    // The old name TabularColumnsBlockFlowProperty maps to the new
                    // ReadTabularColumnsBlockFlowProperty, so the key and the target are different
                    // types.
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TabularColumnsBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ReadTabularColumnsBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ReadTabularColumnsBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TimeBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.TimeBlockFlowProperty).GetJsonName(), FlowPropertyEnum.TimeBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DateTimeBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DateTimeBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DateTimeBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanNumberBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BooleanNumberBlockFlowProperty).GetJsonName(), FlowPropertyEnum.BooleanNumberBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DictionaryContentBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImageScalePrecisionBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ImageScalePrecisionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ImageScalePrecisionBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImageColorPrecisionBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ImageColorPrecisionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ImageColorPrecisionBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImagePixelsPrecisionBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ImagePixelsPrecisionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ImagePixelsPrecisionBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImagePrecisionBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ImagePrecisionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ImagePrecisionBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DateBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DateBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DateBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.HttpResponseBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.HttpResponseBlockFlowProperty).GetJsonName(), FlowPropertyEnum.HttpResponseBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TypeTextBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.TypeTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.TypeTextBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.AreaBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.AreaBlockFlowProperty).GetJsonName(), FlowPropertyEnum.AreaBlock)
                },
                {
                    typeof(PrineRo.Models.Models.FlowProperties.BlockFlowProperties.PositionBlockFlowProperty),
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.PositionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.PositionBlock)
                },

                #endregion
            };

        /// <summary>
        /// Keyed by old building block CLR types. Each tuple pairs the new type's JSON name with
        /// its BuildingBlockEnum member. The string-based methods in this class do not read it.
        /// BBsNameMapper holds the string form and must list the same blocks so that MapFlowchart
        /// rewrites them.
        /// </summary>
        public static readonly Dictionary<Type, (string, BuildingBlockEnum)> BBsTypeMapper
            = new Dictionary<Type, (string, BuildingBlockEnum)>
            {
                #region Variables

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Variables.LoadVariableBuildingBlockM),
                    (typeof(LoadVariableBuildingBlockM).GetJsonName(), BuildingBlockEnum.LoadVariable)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Variables.SaveVariableBuildingBlockM),
                    (typeof(SaveVariableBuildingBlockM).GetJsonName(), BuildingBlockEnum.SaveVariable)
                },

                #endregion

                #region SetValues

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.SetValue.DateTimeBuildingBlockM),
                    (typeof(DateTimeBuildingBlockM).GetJsonName(), BuildingBlockEnum.DateTime)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.SetValue.AreaBuildingBlockM),
                    (typeof(AreaBuildingBlockM).GetJsonName(), BuildingBlockEnum.Area)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.SetValue.NumberBuildingBlockM),
                    (typeof(NumberBuildingBlockM).GetJsonName(), BuildingBlockEnum.Number)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.SetValue.PositionBuildingBlockM),
                    (typeof(PositionBuildingBlockM).GetJsonName(), BuildingBlockEnum.Position)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.SetValue.TextBuildingBlockM),
                    (typeof(TextBuildingBlockM).GetJsonName(), BuildingBlockEnum.Text)
                },

                #endregion

                #region Module

                {
                    // Both old module kinds, custom and group, map to BuildingBlockEnum.SubFlow. A
                    // reverse lookup from the enum cannot recover which one a block came from.
                    // Their JSON names still differ.
                    typeof(PrineRo.Models.Models.BuildingBlocks.Module.CustomBuildingBlockM),
                    (typeof(CustomBuildingBlockM).GetJsonName(), BuildingBlockEnum.SubFlow)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Module.GroupBuildingBlockM),
                    (typeof(GroupBuildingBlockM).GetJsonName(), BuildingBlockEnum.SubFlow)
                },

                #endregion

                #region Mouse

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Mouse.DragBuildingBlockM),
                    (typeof(DragBuildingBlockM).GetJsonName(), BuildingBlockEnum.Drag)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Mouse.HoverPositionBuildingBlockM),
                    (typeof(HoverPositionBuildingBlockM).GetJsonName(), BuildingBlockEnum.HoverPosition)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Mouse.ClickBuildingBlockM),
                    (typeof(ClickBuildingBlockM).GetJsonName(), BuildingBlockEnum.Click)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Mouse.ClickImageBuildingBlockM),
                    (typeof(ClickImageBuildingBlockM).GetJsonName(), BuildingBlockEnum.ClickImage)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Mouse.ClickTextBuildingBlockM),
                    (typeof(ClickTextBuildingBlockM).GetJsonName(), BuildingBlockEnum.ClickText)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Mouse.HoverImageBuildingBlockM),
                    (typeof(HoverImageBuildingBlockM).GetJsonName(), BuildingBlockEnum.HoverImage)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Mouse.HoverTextBuildingBlockM),
                    (typeof(HoverTextBuildingBlockM).GetJsonName(), BuildingBlockEnum.HoverText)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Mouse.ScrollMouseWheelBuildingBlockM),
                    (typeof(ScrollMouseWheelBuildingBlockM).GetJsonName(), BuildingBlockEnum.ScrollMouseWheel)
                },

                #endregion

                #region Miscellaneous

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Miscellaneous.DoneBuildingBlockM),
                    (typeof(DoneBuildingBlockM).GetJsonName(), BuildingBlockEnum.Done)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Miscellaneous.GroupExecutionInputBuildingBlockM),
                    (typeof(GroupExecutionInputBuildingBlockM).GetJsonName(), BuildingBlockEnum.GroupExecutionInput)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Miscellaneous.GroupExecutionOutputBuildingBlockM),
                    (typeof(GroupExecutionOutputBuildingBlockM).GetJsonName(), BuildingBlockEnum.GroupExecutionOutput)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Miscellaneous.FailBuildingBlockM),
                    (typeof(FailBuildingBlockM).GetJsonName(), BuildingBlockEnum.Fail)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Miscellaneous.GroupValueInputBuildingBlockM),
                    (typeof(GroupValueInputBuildingBlockM).GetJsonName(), BuildingBlockEnum.GroupValueInput)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Miscellaneous.GroupValueOutputBuildingBlockM),
                    (typeof(GroupValueOutputBuildingBlockM).GetJsonName(), BuildingBlockEnum.GroupValueOutput)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Miscellaneous.PassBuildingBlockM),
                    (typeof(PassBuildingBlockM).GetJsonName(), BuildingBlockEnum.Pass)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Miscellaneous.StartBuildingBlockM),
                    (typeof(StartBuildingBlockM).GetJsonName(), BuildingBlockEnum.Start)
                },

                #endregion

                #region Find

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Find.GetNumberBuildingBlockM),
                    (typeof(GetNumberBuildingBlockM).GetJsonName(), BuildingBlockEnum.GetNumber)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Find.FindImageBuildingBlockM),
                    (typeof(FindImageBuildingBlockM).GetJsonName(), BuildingBlockEnum.FindImage)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Find.FindTextBuildingBlockM),
                    (typeof(FindTextBuildingBlockM).GetJsonName(), BuildingBlockEnum.FindText)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Find.GetTextBuildingBlockM),
                    (typeof(GetTextBuildingBlockM).GetJsonName(), BuildingBlockEnum.GetText)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Find.SelectTextBuildingBlockM),
                    (typeof(SelectTextBuildingBlockM).GetJsonName(), BuildingBlockEnum.SelectText)
                },

                #endregion

                #region Debugging

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Debugging.LogMessageBuildingBlockM),
                    (typeof(LogMessageBuildingBlockM).GetJsonName(), BuildingBlockEnum.LogMessage)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Debugging.StopwatchBuildingBlockM),
                    (typeof(StopwatchBuildingBlockM).GetJsonName(), BuildingBlockEnum.Stopwatch)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Debugging.LogScreenshotBuildingBlockM),
                    (typeof(LogScreenshotBuildingBlockM).GetJsonName(), BuildingBlockEnum.LogScreenshot)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Debugging.CommentBuildingBlockM),
                    (typeof(CommentBuildingBlockM).GetJsonName(), BuildingBlockEnum.Comment)
                },

                #endregion

                #region DataDriven

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DataDriven.CommandLineBlockM),
                    (typeof(CommandLineBlockM).GetJsonName(), BuildingBlockEnum.CommandLine)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DataDriven.HttpRequestBuildingBlockM),
                    (typeof(HttpRequestBuildingBlockM).GetJsonName(), BuildingBlockEnum.HttpRequest)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DataDriven.ReadDatabaseBuildingBlockM),
                    (typeof(ReadDatabaseBuildingBlockM).GetJsonName(), BuildingBlockEnum.ReadDatabase)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DataDriven.SendMailBuildingBlockM),
                    (typeof(SendMailBuildingBlockM).GetJsonName(), BuildingBlockEnum.SendMail)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DataDriven.ReadTabularDataBuildingBlockM),
                    (typeof(ReadTabularDataBuildingBlockM).GetJsonName(), BuildingBlockEnum.ReadTabularData)
                },

                #endregion

                #region Logic

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.SwitchBuildingBlockM),
                    (typeof(SwitchBuildingBlockM).GetJsonName(), BuildingBlockEnum.Switch)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.BreakIterationBuildingBlockModel),
                    (typeof(BreakIterationBuildingBlockModel).GetJsonName(), BuildingBlockEnum.BreakIteration)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.RegularExpressionBuildingBlockM),
                    (typeof(RegularExpressionBuildingBlockM).GetJsonName(), BuildingBlockEnum.RegularExpression)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.ChangeTextBuildingBlockM),
                    (typeof(ChangeTextBuildingBlockM).GetJsonName(), BuildingBlockEnum.ChangeText)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.CalculateBuildingBlockM),
                    (typeof(CalculateBuildingBlockM).GetJsonName(), BuildingBlockEnum.Calculate)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.OffsetDateTimeBuildingBlockM),
                    (typeof(OffsetDateTimeBuildingBlockM).GetJsonName(), BuildingBlockEnum.OffsetDateTime)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.OffsetAreaBuildingBlockM),
                    (typeof(OffsetAreaBuildingBlockM).GetJsonName(), BuildingBlockEnum.OffsetArea)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.OffsetPositionBuildingBlockM),
                    (typeof(OffsetPositionBuildingBlockM).GetJsonName(), BuildingBlockEnum.OffsetPosition)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.LoopBuildingBlockM),
                    (typeof(LoopBuildingBlockM).GetJsonName(), BuildingBlockEnum.Loop)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.CloseWindowsBuildingBlockModel),
                    (typeof(CloseWindowsBuildingBlockModel).GetJsonName(), BuildingBlockEnum.CloseWindows)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.GetClipboardBuildingBlockModel),
                    (typeof(GetClipboardBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetClipboard)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.SetClipboardBuildingBlockModel),
                    (typeof(SetClipboardBuildingBlockModel).GetJsonName(), BuildingBlockEnum.SetClipboard)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.CompareBuildingBlockM),
                    (typeof(CompareBuildingBlockM).GetJsonName(), BuildingBlockEnum.Compare)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Logic.WaitBuildingBlockM),
                    (typeof(WaitBuildingBlockM).GetJsonName(), BuildingBlockEnum.Wait)
                },

                #endregion

                #region Keyboard

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Keyboard.PressKeyBlockM),
                    (typeof(PressKeyBlockM).GetJsonName(), BuildingBlockEnum.PressKey)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Keyboard.ReleaseKeyBlockM),
                    (typeof(ReleaseKeyBlockM).GetJsonName(), BuildingBlockEnum.ReleaseKey)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Keyboard.TypeTextBuildingBlockM),
                    (typeof(TypeTextBuildingBlockM).GetJsonName(), BuildingBlockEnum.TypeText)
                },

                #endregion

                #region Generators

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Generators.PasswordGeneratorBuildingBlock),
                    (typeof(PasswordGeneratorBuildingBlock).GetJsonName(), BuildingBlockEnum.PasswordGenerator)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Generators.DateTimeGeneratorBuildingBlockM),
                    (typeof(DateTimeGeneratorBuildingBlockM).GetJsonName(), BuildingBlockEnum.DateTimeGenerator)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Generators.NumberGeneratorBuildingBlockM),
                    (typeof(NumberGeneratorBuildingBlockM).GetJsonName(), BuildingBlockEnum.NumberGenerator)
                },

                #endregion

                #region Web

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.GetWebDropDownBuildingBlockModel),
                    (typeof(GetWebDropDownBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetWebDropDown)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.WebUploadBuildingBlockModel),
                    (typeof(WebUploadBuildingBlockModel).GetJsonName(), BuildingBlockEnum.WebUpload)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.ClearWebCookieBuildingBlockModel),
                    (typeof(ClearWebCookieBuildingBlockModel).GetJsonName(), BuildingBlockEnum.ClearWebCookie)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.ClickWebElementBuildingBlockModel),
                    (typeof(ClickWebElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.ClickWebElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.ClickWebPositionBuildingBlockModel),
                    (typeof(ClickWebPositionBuildingBlockModel).GetJsonName(), BuildingBlockEnum.ClickWebPosition)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.DragWebElementBuildingBlockModel),
                    (typeof(DragWebElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.DragWebElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.GetWebCookieBuildingBlockModel),
                    (typeof(GetWebCookieBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetWebCookie)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.GetWebTextBuildingBlockModel),
                    (typeof(GetWebTextBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetWebText)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.GetWebNumberBuildingBlockModel),
                    (typeof(GetWebNumberBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetWebNumber)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.FindWebElementBuildingBlockModel),
                    (typeof(FindWebElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.FindWebElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.GetWebElementAttributeBuildingBlockModel),
                    (typeof(GetWebElementAttributeBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetWebElementAttribute)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.HandleWebAlertBuildingBlockModel),
                    (typeof(HandleWebAlertBuildingBlockModel).GetJsonName(), BuildingBlockEnum.HandleWebAlert)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.HoverWebElementBuildingBlockModel),
                    (typeof(HoverWebElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.HoverWebElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.HoverWebPositionBuildingBlockModel),
                    (typeof(HoverWebPositionBuildingBlockModel).GetJsonName(), BuildingBlockEnum.HoverWebPosition)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.LogWebScreenshotBuildingBlockModel),
                    (typeof(LogWebScreenshotBuildingBlockModel).GetJsonName(), BuildingBlockEnum.LogWebScreenshot)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.NavigateWebBuildingBlockModel),
                    (typeof(NavigateWebBuildingBlockModel).GetJsonName(), BuildingBlockEnum.NavigateWeb)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.RunWebJavascriptBuildingBlockModel),
                    (typeof(RunWebJavascriptBuildingBlockModel).GetJsonName(), BuildingBlockEnum.RunWebJavascript)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.GetWebBrowserDetailsBuildingBlockModel),
                    (typeof(GetWebBrowserDetailsBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetWebBrowserDetails)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.SetWebCookieBuildingBlockModel),
                    (typeof(SetWebCookieBuildingBlockModel).GetJsonName(), BuildingBlockEnum.SetWebCookie)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.SetWebDropDownBuildingBlockModel),
                    (typeof(SetWebDropDownBuildingBlockModel).GetJsonName(), BuildingBlockEnum.SetWebDropDown)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.StartWebBrowserBuildingBlockModel),
                    (typeof(StartWebBrowserBuildingBlockModel).GetJsonName(), BuildingBlockEnum.StartWebBrowser)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.CloseWebBrowserBuildingBlockModel),
                    (typeof(CloseWebBrowserBuildingBlockModel).GetJsonName(), BuildingBlockEnum.CloseWebBrowser)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.TypeWebTextBuildingBlockModel),
                    (typeof(TypeWebTextBuildingBlockModel).GetJsonName(), BuildingBlockEnum.TypeWebText)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Web.UseBrowserWindowBuildingBlockModel),
                    (typeof(UseBrowserWindowBuildingBlockModel).GetJsonName(), BuildingBlockEnum.UseBrowserWindow)
                },

                #endregion

                #region Desktop

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ClickUIElementBuildingBlockModel),
                    (typeof(ClickUIElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.ClickUIElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.CollapseUIElementBuildingBlockModel),
                    (typeof(CollapseUIElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.CollapseUIElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ExpandUIElementBuildingBlockModel),
                    (typeof(ExpandUIElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.ExpandUIElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.FindDesktopElementBuildingBlockModel),
                    (typeof(FindDesktopElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.FindDesktopElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetUIElementNumberBuildingBlockModel),
                    (typeof(GetUIElementNumberBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetUIElementNumber)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetUIElementTextBuildingBlockModel),
                    (typeof(GetUIElementTextBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetUIElementText)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetUISelectionBuildingBlockModel),
                    (typeof(GetUISelectionBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetUISelection)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.SelectUIElementBuildingBlockModel),
                    (typeof(SelectUIElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.SelectUIElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.SetUIElementValueBuildingBlockModel),
                    (typeof(SetUIElementValueBuildingBlockModel).GetJsonName(), BuildingBlockEnum.SetUIElementValue)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.CloseUIWindowBuildingBlockModel),
                    (typeof(CloseUIWindowBuildingBlockModel).GetJsonName(), BuildingBlockEnum.CloseUIWindow)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetDetailsUIWindowBuildingBlockModel),
                    (typeof(GetDetailsUIWindowBuildingBlockModel).GetJsonName(), BuildingBlockEnum.GetDetailsUIWindow)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.DragUIElementBuildingBlockModel),
                    (typeof(DragUIElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.DragUIElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.UpdateUIWindowBuildingBlockModel),
                    (typeof(UpdateUIWindowBuildingBlockModel).GetJsonName(), BuildingBlockEnum.UpdateUIWindow)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.UseDesktopUIWindowBuildingBlockModel),
                    (typeof(UseDesktopUIWindowBuildingBlockModel).GetJsonName(), BuildingBlockEnum.UseDesktopUIWindow)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.StartApplicationBuildingBlockModel),
                    (typeof(StartApplicationBuildingBlockModel).GetJsonName(), BuildingBlockEnum.StartApplication)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ToggleUIElementBuildingBlockModel),
                    (typeof(ToggleUIElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.ToggleUIElement)
                },
                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.InvokeUIElementBuildingBlockModel),
                    (typeof(InvokeUIElementBuildingBlockModel).GetJsonName(), BuildingBlockEnum.InvokeUIElement)
                },

                #endregion

                #region Code

                {
                    typeof(PrineRo.Models.Models.BuildingBlocks.Code.CodeCSharpBuildingBlockModel),
                    (typeof(CodeCSharpBuildingBlockModel).GetJsonName(), BuildingBlockEnum.CodeCSharp)
                },

                #endregion
            };

        /// <summary>
        /// Keys are "$type" strings written by the old serializer. Values pair the new JSON name
        /// with a FlowPropertyEnum member. Only Item1, the name, is used by the methods in this
        /// class. ConnectorM and FlowPropertyBase are listed so that the connectors and abstract
        /// base entries that sit among flow properties are renamed too. Their enum value Comment is
        /// never read here.
        /// </summary>
        private static readonly Dictionary<string, (string, FlowPropertyEnum)> FlowPropertiesNameMapper =
            new Dictionary<string, (string, FlowPropertyEnum)>
            {
                {
                    "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models",
                    (typeof(Models.Models.Cases.ConnectorM).GetJsonName(), FlowPropertyEnum.Comment)
                },
                {
                    "PrineRo.Models.Models.Abstractions.FlowProperties.FlowPropertyBase, PrineRo.Models",
                    (typeof(FlowPropertyBase).GetJsonName(), FlowPropertyEnum.Comment)
                },

                #region FlowProperty

                {
                    "PrineRo.Models.Models.FlowProperties.ModuleHeaderFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.ModuleHeaderFlowProperty).GetJsonName(), FlowPropertyEnum.ModuleHeader)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.NumberGroupSeparatorFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.NumberGroupSeparatorFlowProperty).GetJsonName(), FlowPropertyEnum.NumberGroupSeparator)
	            },

                #endregion

                #region Abstractions

                {
                    "PrineRo.Models.Models.FlowProperties.CommentFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.CommentFlowProperty).GetJsonName(), FlowPropertyEnum.Comment)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.HeaderFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.HeaderFlowProperty).GetJsonName(), FlowPropertyEnum.Header)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.ModuleInputFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.ModuleInputFlowProperty).GetJsonName(), FlowPropertyEnum.ModuleInput)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.ModuleOutputFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.ModuleOutputFlowProperty).GetJsonName(), FlowPropertyEnum.ModuleOutput)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.SliderFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.SliderFlowProperty).GetJsonName(), FlowPropertyEnum.Slider)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.TypeSelectorFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.TypeSelectorFlowProperty).GetJsonName(), FlowPropertyEnum.TypeSelector)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DynamicFlowProperties.ColumnFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DynamicFlowProperties.ColumnFlowProperty).GetJsonName(), FlowPropertyEnum.Column)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DynamicFlowProperties.TextFieldFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DynamicFlowProperties.TextFieldFlowProperty).GetJsonName(), FlowPropertyEnum.TextField)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.AppNameTextBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.AppNameTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.AppNameTextBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.AppNameTextFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.AppNameTextFlowProperty).GetJsonName(), FlowPropertyEnum.AppNameText)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FilterableDictionaryFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.FilterableDictionaryFlowProperty).GetJsonName(), FlowPropertyEnum.FilterableDictionary)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.CodeCSharpFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.CodeCSharpFlowProperty).GetJsonName(), FlowPropertyEnum.CodeCSharp)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DesktopElementFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DesktopElementFlowProperty).GetJsonName(), FlowPropertyEnum.DesktopElement)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.GroupedDictionaryFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.GroupedDictionaryFlowProperty).GetJsonName(), FlowPropertyEnum.GroupedDictionary)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedCharFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedCharFlowProperty).GetJsonName(), FlowPropertyEnum.TokenizedChar)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.WebElementFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.WebElementFlowProperty).GetJsonName(), FlowPropertyEnum.WebElement)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.AreaFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.AreaFlowProperty).GetJsonName(), FlowPropertyEnum.Area)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DatabaseConnectionFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DatabaseConnectionFlowProperty).GetJsonName(), FlowPropertyEnum.DatabaseConnection)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DateFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DateFlowProperty).GetJsonName(), FlowPropertyEnum.Date)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.FolderTextBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.FolderTextFlowProperty).GetJsonName(), FlowPropertyEnum.FolderText)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DataFileFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DataFileFlowProperty).GetJsonName(), FlowPropertyEnum.DataFile)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TabularRangeFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TabularRangeFlowProperty).GetJsonName(), FlowPropertyEnum.TabularRange)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TimeFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TimeFlowProperty).GetJsonName(), FlowPropertyEnum.Time)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DateTimeFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DateTimeFlowProperty).GetJsonName(), FlowPropertyEnum.DateTime)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberResultFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.NumberResultFlowProperty).GetJsonName(), FlowPropertyEnum.NumberResult)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.PositionFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.PositionFlowProperty).GetJsonName(), FlowPropertyEnum.Position)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TextResultFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TextResultFlowProperty).GetJsonName(), FlowPropertyEnum.TextResult)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedTextFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TokenizedTextFlowProperty).GetJsonName(), FlowPropertyEnum.TokenizedText)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.BooleanFlowProperty).GetJsonName(), FlowPropertyEnum.Boolean)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.DictionaryFlowProperty).GetJsonName(), FlowPropertyEnum.Dictionary)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.ImageFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.ImageFlowProperty).GetJsonName(), FlowPropertyEnum.Image)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.NumberFlowProperty).GetJsonName(), FlowPropertyEnum.Number)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.SignalFlowProperty).GetJsonName(), FlowPropertyEnum.Signal)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties.TextFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.DataTypeFlowProperties.TextFlowProperty).GetJsonName(), FlowPropertyEnum.Text)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.FilterableDictionaryContentBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.FilterableDictionaryContentBlockFlowProperty).GetJsonName(), FlowPropertyEnum.FilterableDictionaryContentBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.UseUIWindowDictionaryContentBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.UseUIWindowDictionaryContentBlockFlowProperty).GetJsonName(), FlowPropertyEnum.UseUIWindowDictionaryContentBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.FieldsBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.FieldsBlockFlowProperty).GetJsonName(), FlowPropertyEnum.FieldsBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.UseDesktopWindowMethodBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.UseDesktopWindowMethodBlockFlowProperty).GetJsonName(), FlowPropertyEnum.UseDesktopWindowMethodBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.UseDesktopWindowMethodsBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.UseDesktopWindowMethodsBlockFlowProperty).GetJsonName(), FlowPropertyEnum.UseDesktopWindowMethodsBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DesktopElementBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DesktopElementBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DesktopElementBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DesktopElementExecutePattenBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DesktopElementExecutePattenBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DesktopElementExecutePattenBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DataFileSourceBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DataFileSourceBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DataFileSourceBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BaseTypeTextBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BaseTypeTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.TypeTextBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanSignalBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BooleanSignalBlockFlowProperty).GetJsonName(), FlowPropertyEnum.BooleanSignalBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.SwitchBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.SwitchBlockFlowProperty).GetJsonName(), FlowPropertyEnum.SwitchBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.WebElementBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.WebElementBlockFlowProperty).GetJsonName(), FlowPropertyEnum.WebElementBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BooleanBlockFlowProperty).GetJsonName(), FlowPropertyEnum.BooleanBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanTypeTextBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BooleanTypeTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.BooleanTypeTextBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DatabaseBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DatabaseBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DatabaseBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ColumnsBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ColumnsBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ColumnsBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ReadRowFromDatabaseBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ReadRowFromDatabaseBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ReadRowFromDatabaseBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TabularColumnsBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ReadTabularColumnsBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ReadTabularColumnsBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TimeBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.TimeBlockFlowProperty).GetJsonName(), FlowPropertyEnum.TimeBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DateTimeBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DateTimeBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DateTimeBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.BooleanNumberBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.BooleanNumberBlockFlowProperty).GetJsonName(), FlowPropertyEnum.BooleanNumberBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DictionaryContentBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DictionaryContentBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImageScalePrecisionBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ImageScalePrecisionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ImageScalePrecisionBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImageColorPrecisionBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ImageColorPrecisionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ImageColorPrecisionBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImagePixelsPrecisionBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ImagePixelsPrecisionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ImagePixelsPrecisionBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.ImagePrecisionBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.ImagePrecisionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.ImagePrecisionBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.DateBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.DateBlockFlowProperty).GetJsonName(), FlowPropertyEnum.DateBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.HttpResponseBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.HttpResponseBlockFlowProperty).GetJsonName(), FlowPropertyEnum.HttpResponseBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.TypeTextBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.TypeTextBlockFlowProperty).GetJsonName(), FlowPropertyEnum.TypeTextBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.AreaBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.AreaBlockFlowProperty).GetJsonName(), FlowPropertyEnum.AreaBlock)
                },
                {
                    "PrineRo.Models.Models.FlowProperties.BlockFlowProperties.PositionBlockFlowProperty, PrineRo.Models",
                    (typeof(Models.Models.FlowProperties.BlockFlowProperties.PositionBlockFlowProperty).GetJsonName(), FlowPropertyEnum.PositionBlock)
                },

                #endregion
            };

        /// <summary>
        /// Old "$type" strings for connectors, abstract block bases and every concrete building
        /// block, each mapped to the new JSON name. MapFlowchart checks this table first. Because
        /// ConnectorM also appears in FlowPropertiesNameMapper, a connector's "$type" is resolved
        /// here in flowcharts and there in flow-property arrays. Both resolve to the JSON name of
        /// ConnectorM.
        /// </summary>
        private static readonly Dictionary<string, string> BBsNameMapper
            = new Dictionary<string, string>
            {
                {
                    "PrineRo.Models.Models.Cases.ConnectorM, PrineRo.Models",
                    typeof(ConnectorM).GetJsonName()
                },

                #region BuildingBlock

                {
                    "PrineRo.Models.Models.Abstractions.BuildingBlocks.BuildingBlockBase, PrineRo.Models",
                    typeof(BuildingBlockBase).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.Abstractions.BuildingBlocks.ModuleBuildingBlockM, PrineRo.Models",
                    typeof(ModuleBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Variables

                {
                    "PrineRo.Models.Models.BuildingBlocks.Variables.LoadVariableBuildingBlockM, PrineRo.Models",
                    typeof(LoadVariableBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Variables.SaveVariableBuildingBlockM, PrineRo.Models",
                    typeof(SaveVariableBuildingBlockM).GetJsonName()
                },

                #endregion

                #region SetValues

                {
                    "PrineRo.Models.Models.BuildingBlocks.SetValue.DateTimeBuildingBlockM, PrineRo.Models",
                    typeof(DateTimeBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.SetValue.AreaBuildingBlockM, PrineRo.Models",
                    typeof(AreaBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.SetValue.NumberBuildingBlockM, PrineRo.Models",
                    typeof(NumberBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.SetValue.PositionBuildingBlockM, PrineRo.Models",
                    typeof(PositionBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.SetValue.TextBuildingBlockM, PrineRo.Models",
                    typeof(TextBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Module

                {
                    "PrineRo.Models.Models.BuildingBlocks.Module.CustomBuildingBlockM, PrineRo.Models",
                    typeof(CustomBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Module.GroupBuildingBlockM, PrineRo.Models",
                    typeof(GroupBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Mouse

                {
                    "PrineRo.Models.Models.BuildingBlocks.Mouse.DragBuildingBlockM, PrineRo.Models",
                    typeof(DragBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Mouse.HoverPositionBuildingBlockM, PrineRo.Models",
                    typeof(HoverPositionBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Mouse.ClickBuildingBlockM, PrineRo.Models",
                    typeof(ClickBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Mouse.ClickImageBuildingBlockM, PrineRo.Models",
                    typeof(ClickImageBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Mouse.ClickTextBuildingBlockM, PrineRo.Models",
                    typeof(ClickTextBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Mouse.HoverImageBuildingBlockM, PrineRo.Models",
                    typeof(HoverImageBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Mouse.HoverTextBuildingBlockM, PrineRo.Models",
                    typeof(HoverTextBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Mouse.ScrollMouseWheelBuildingBlockM, PrineRo.Models",
                    typeof(ScrollMouseWheelBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Miscellaneous

                {
                    "PrineRo.Models.Models.BuildingBlocks.Miscellaneous.DoneBuildingBlockM, PrineRo.Models",
                    typeof(DoneBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Miscellaneous.GroupExecutionInputBuildingBlockM, PrineRo.Models",
                    typeof(GroupExecutionInputBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Miscellaneous.GroupExecutionOutputBuildingBlockM, PrineRo.Models",
                    typeof(GroupExecutionOutputBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Miscellaneous.FailBuildingBlockM, PrineRo.Models",
                    typeof(FailBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Miscellaneous.GroupValueInputBuildingBlockM, PrineRo.Models",
                    typeof(GroupValueInputBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Miscellaneous.GroupValueOutputBuildingBlockM, PrineRo.Models",
                    typeof(GroupValueOutputBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Miscellaneous.PassBuildingBlockM, PrineRo.Models",
                    typeof(PassBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Miscellaneous.StartBuildingBlockM, PrineRo.Models",
                    typeof(StartBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Find

                {
                    "PrineRo.Models.Models.BuildingBlocks.Find.GetNumberBuildingBlockM, PrineRo.Models",
                    typeof(GetNumberBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Find.FindImageBuildingBlockM, PrineRo.Models",
                    typeof(FindImageBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Find.FindTextBuildingBlockM, PrineRo.Models",
                    typeof(FindTextBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Find.GetTextBuildingBlockM, PrineRo.Models",
                    typeof(GetTextBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Find.SelectTextBuildingBlockM, PrineRo.Models",
                    typeof(SelectTextBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Debugging

                {
                    "PrineRo.Models.Models.BuildingBlocks.Debugging.LogMessageBuildingBlockM, PrineRo.Models",
                    typeof(LogMessageBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Debugging.StopwatchBuildingBlockM, PrineRo.Models",
                    typeof(StopwatchBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Debugging.LogScreenshotBuildingBlockM, PrineRo.Models",
                    typeof(LogScreenshotBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Debugging.CommentBuildingBlockM, PrineRo.Models",
                    typeof(CommentBuildingBlockM).GetJsonName()
                },

                #endregion

                #region DataDriven

                {
                    "PrineRo.Models.Models.BuildingBlocks.DataDriven.CommandLineBlockM, PrineRo.Models",
                    typeof(CommandLineBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DataDriven.HttpRequestBuildingBlockM, PrineRo.Models",
                    typeof(HttpRequestBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DataDriven.ReadDatabaseBuildingBlockM, PrineRo.Models",
                    typeof(ReadDatabaseBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DataDriven.SendMailBuildingBlockM, PrineRo.Models",
                    typeof(SendMailBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DataDriven.ReadTabularDataBuildingBlockM, PrineRo.Models",
                    typeof(ReadTabularDataBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Logic

                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.SwitchBuildingBlockM, PrineRo.Models",
                    typeof(SwitchBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.BreakIterationBuildingBlockModel, PrineRo.Models",
                    typeof(BreakIterationBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.RegularExpressionBuildingBlockM, PrineRo.Models",
                    typeof(RegularExpressionBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.ChangeTextBuildingBlockM, PrineRo.Models",
                    typeof(ChangeTextBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.CalculateBuildingBlockM, PrineRo.Models",
                    typeof(CalculateBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.OffsetDateTimeBuildingBlockM, PrineRo.Models",
                    typeof(OffsetDateTimeBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.OffsetAreaBuildingBlockM, PrineRo.Models",
                    typeof(OffsetAreaBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.OffsetPositionBuildingBlockM, PrineRo.Models",
                    typeof(OffsetPositionBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.LoopBuildingBlockM, PrineRo.Models",
                    typeof(LoopBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.CloseWindowsBuildingBlockModel, PrineRo.Models",
                    typeof(CloseWindowsBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.GetClipboardBuildingBlockModel, PrineRo.Models",
                    typeof(GetClipboardBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.SetClipboardBuildingBlockModel, PrineRo.Models",
                    typeof(SetClipboardBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.CompareBuildingBlockM, PrineRo.Models",
                    typeof(CompareBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Logic.WaitBuildingBlockM, PrineRo.Models",
                    typeof(WaitBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Keyboard

                {
                    "PrineRo.Models.Models.BuildingBlocks.Keyboard.PressKeyBlockM, PrineRo.Models",
                    typeof(PressKeyBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Keyboard.ReleaseKeyBlockM, PrineRo.Models",
                    typeof(ReleaseKeyBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Keyboard.TypeTextBuildingBlockM, PrineRo.Models",
                    typeof(TypeTextBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Generators

                {
                    "PrineRo.Models.Models.BuildingBlocks.Generators.PasswordGeneratorBuildingBlock, PrineRo.Models",
                    typeof(PasswordGeneratorBuildingBlock).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Generators.DateTimeGeneratorBuildingBlockM, PrineRo.Models",
                    typeof(DateTimeGeneratorBuildingBlockM).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Generators.NumberGeneratorBuildingBlockM, PrineRo.Models",
                    typeof(NumberGeneratorBuildingBlockM).GetJsonName()
                },

                #endregion

                #region Web

                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.GetWebDropDownBuildingBlockModel, PrineRo.Models",
                    typeof(GetWebDropDownBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.WebUploadBuildingBlockModel, PrineRo.Models",
                    typeof(WebUploadBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.ClearWebCookieBuildingBlockModel, PrineRo.Models",
                    typeof(ClearWebCookieBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.ClickWebElementBuildingBlockModel, PrineRo.Models",
                    typeof(ClickWebElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.ClickWebPositionBuildingBlockModel, PrineRo.Models",
                    typeof(ClickWebPositionBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.DragWebElementBuildingBlockModel, PrineRo.Models",
                    typeof(DragWebElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.GetWebCookieBuildingBlockModel, PrineRo.Models",
                    typeof(GetWebCookieBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.GetWebTextBuildingBlockModel, PrineRo.Models",
                    typeof(GetWebTextBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.GetWebNumberBuildingBlockModel, PrineRo.Models",
                    typeof(GetWebNumberBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.FindWebElementBuildingBlockModel, PrineRo.Models",
                    typeof(FindWebElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.GetWebElementAttributeBuildingBlockModel, PrineRo.Models",
                    typeof(GetWebElementAttributeBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.HandleWebAlertBuildingBlockModel, PrineRo.Models",
                    typeof(HandleWebAlertBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.HoverWebElementBuildingBlockModel, PrineRo.Models",
                    typeof(HoverWebElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.HoverWebPositionBuildingBlockModel, PrineRo.Models",
                    typeof(HoverWebPositionBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.LogWebScreenshotBuildingBlockModel, PrineRo.Models",
                    typeof(LogWebScreenshotBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.NavigateWebBuildingBlockModel, PrineRo.Models",
                    typeof(NavigateWebBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.RunWebJavascriptBuildingBlockModel, PrineRo.Models",
                    typeof(RunWebJavascriptBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.GetWebBrowserDetailsBuildingBlockModel, PrineRo.Models",
                    typeof(GetWebBrowserDetailsBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.SetWebCookieBuildingBlockModel, PrineRo.Models",
                    typeof(SetWebCookieBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.SetWebDropDownBuildingBlockModel, PrineRo.Models",
                    typeof(SetWebDropDownBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.StartWebBrowserBuildingBlockModel, PrineRo.Models",
                    typeof(StartWebBrowserBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.CloseWebBrowserBuildingBlockModel, PrineRo.Models",
                    typeof(CloseWebBrowserBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.TypeWebTextBuildingBlockModel, PrineRo.Models",
                    typeof(TypeWebTextBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.Web.UseBrowserWindowBuildingBlockModel, PrineRo.Models",
                    typeof(UseBrowserWindowBuildingBlockModel).GetJsonName()
                },

                #endregion

                #region Desktop

                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ClickUIElementBuildingBlockModel, PrineRo.Models",
                    typeof(ClickUIElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.CollapseUIElementBuildingBlockModel, PrineRo.Models",
                    typeof(CollapseUIElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ExpandUIElementBuildingBlockModel, PrineRo.Models",
                    typeof(ExpandUIElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.FindDesktopElementBuildingBlockModel, PrineRo.Models",
                    typeof(FindDesktopElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetUIElementNumberBuildingBlockModel, PrineRo.Models",
                    typeof(GetUIElementNumberBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetUIElementTextBuildingBlockModel, PrineRo.Models",
                    typeof(GetUIElementTextBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetUISelectionBuildingBlockModel, PrineRo.Models",
                    typeof(GetUISelectionBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.SelectUIElementBuildingBlockModel, PrineRo.Models",
                    typeof(SelectUIElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.SetUIElementValueBuildingBlockModel, PrineRo.Models",
                    typeof(SetUIElementValueBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.CloseUIWindowBuildingBlockModel, PrineRo.Models",
                    typeof(CloseUIWindowBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.GetDetailsUIWindowBuildingBlockModel, PrineRo.Models",
                    typeof(GetDetailsUIWindowBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.DragUIElementBuildingBlockModel, PrineRo.Models",
                    typeof(DragUIElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.UpdateUIWindowBuildingBlockModel, PrineRo.Models",
                    typeof(UpdateUIWindowBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.UseDesktopUIWindowBuildingBlockModel, PrineRo.Models",
                    typeof(UseDesktopUIWindowBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.StartApplicationBuildingBlockModel, PrineRo.Models",
                    typeof(StartApplicationBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.ToggleUIElementBuildingBlockModel, PrineRo.Models",
                    typeof(ToggleUIElementBuildingBlockModel).GetJsonName()
                },
                {
                    "PrineRo.Models.Models.BuildingBlocks.DesktopUIElements.InvokeUIElementBuildingBlockModel, PrineRo.Models",
                    typeof(InvokeUIElementBuildingBlockModel).GetJsonName()
                },

                #endregion

                #region Code

                {
                    "PrineRo.Models.Models.BuildingBlocks.Code.CodeCSharpBuildingBlockModel, PrineRo.Models",
                    typeof(CodeCSharpBuildingBlockModel).GetJsonName()
                },

                #endregion
            };

        /// <summary>
        /// Rewrites every "$type" inside a serialized flow-property list and returns the result as
        /// text. The token passed in is changed in place, so the caller's token holds the new names
        /// afterwards. The string comes from JToken.ToString(), which Json.NET writes indented.
        /// </summary>
        public static string MapFlowProperties(JToken json)
        {
            // Only an array is treated as a flow-property list. Any other token, including a
            // single object, comes back as text with its names left unchanged. A null argument
            // fails on the ToString call with NullReferenceException.
            if (!(json is JArray flowPropertyTokens))
            {
                return json.ToString();
            }

            // Each array element is processed separately and in parallel. Every replacement
            // touches only a token inside its own element.
            flowPropertyTokens
                .AsParallel()
                .ForEach(
                    flowPropertyToken =>
                    {
                        // The recursive descent "$.." finds "$type" at any depth, so properties
                        // nested inside other properties are renamed as well.
                        flowPropertyToken
                            .SelectTokens("$..$type")
                            .ForEach(
                                token =>
                                {
                                    // A "$type" whose value is null, or that is not a JValue, is
                                    // skipped instead of throwing.
                                    if ((token as JValue)?.Value?.ToString() is string typeName)
                                    {
                                        // Flow-property names are tried before value type names. A
                                        // name in both tables takes the flow-property mapping.
                                        // Item1 is the new JSON name; the enum in Item2 is not
                                        // written to the JSON.
                                        if (FlowPropertiesNameMapper.TryGetValue(typeName, out var mappedFlowPropertyInfo))
                                        {
                                            // Replace swaps the value inside its parent property,
                                            // so the property key "$type" stays and only the
                                            // string changes.
                                            token.Replace(
                                                new JValue(mappedFlowPropertyInfo.Item1));
                                        }
                                        else
                                        {
                                            // The last fallback is a value type name such as an
                                            // LText. Anything not found here is left as it was.
                                            if (LSignalTypeMapper.TryGetValue(typeName, out var mappedTypeName))
                                            {
                                                token.Replace(
                                                    new JValue(mappedTypeName));
                                            }
                                        }
                                    }
                                });
                    });
            return json.ToString();
        }

        /// <summary>
        /// Rewrites a whole serialized flowchart in place and returns it as indented text. It runs
        /// in two passes. The first renames every "$type". The second renames old type names stored
        /// as plain "Value" strings. The passes look at different properties and different key
        /// forms, so they do not affect each other.
        /// </summary>
        public static string MapFlowchart(JToken json)
        {
            // All "$type" entries at any depth are gathered first, then replaced in parallel. Each
            // replacement changes a single leaf value and leaves the structure of the tree
            // unchanged.
            json.SelectTokens("$..$type")
                .AsParallel()
                .ForEach(
                    token =>
                    {
                        // Null or non-scalar "$type" values are skipped.
                        if ((token as JValue)?.Value?.ToString() is string typeName)
                        {
                            // The lookup order is building blocks, then flow properties, then
                            // value types. The first table that holds the name wins. ConnectorM is
                            // in both of the first two tables, so here it resolves through
                            // BBsNameMapper.
                            if (BBsNameMapper.TryGetValue(typeName, out var mappedBBInfo))
                            {
                                token.Replace(
                                    new JValue(mappedBBInfo));
                            }
                            else
                            {
                                if (FlowPropertiesNameMapper.TryGetValue(typeName, out var mappedFlowPropertyInfo))
                                {
                                    token.Replace(
                                        new JValue(mappedFlowPropertyInfo.Item1));
                                }
                                else
                                {
                                    if (LSignalTypeMapper.TryGetValue(typeName, out var mappedTypeName))
                                    {
                                        token.Replace(
                                            new JValue(mappedTypeName));
                                    }
                                }
                            }
                        }
                    });

            // "$..Value" matches every property named "Value" at any depth, not only those on
            // signals. A value is changed only when its whole string exactly equals a key in
            // LSignalValueMapper. Other text values, numbers and nulls are left alone.
            json.SelectTokens("$..Value")
                .AsParallel()
                .ForEach(
                    token =>
                    {
                        // A string equal to a bare old type name is replaced by the new short JSON
                        // name. A string that only contains such a name somewhere inside it does
                        // not match.
                        if ((token as JValue)?.Value?.ToString() is string value
                            && LSignalValueMapper.TryGetValue(value, out var mappedValue))
                        {
                            token.Replace(
                                new JValue(mappedValue));
                        }
                    });
            // Returns the text of the tree after both passes have changed it in place.
            return json.ToString();
        }
    }
}

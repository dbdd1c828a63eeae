using System;
using Calvanix.Common.Constants;
using PrineRo.Common.Helpers;
using PrineRo.Common.BusinessEntites;
using PrineRo.Entities;
using PrineRo.Entities.LValues;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.BuildingBlocks.Module;
using PrineRo.Models.Models.FlowProperties;
using PrineRo.Models.Models.FlowProperties.BlockFlowProperties;
using PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties;
using PrineRo.Models.Models.FlowProperties.DynamicFlowProperties;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Models.Models.LDataTypes.Generic;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors
{
    /// <summary>
    /// Builds flow property records for the target store from source flow property models.
    /// </summary>
    static class FlowPropertyConverterHelper
    {
        /// <summary>
        /// Maps one flow property model to a record; the value is converted only when saveValue is
        /// true, otherwise Value, ValueId and LType stay unset.
        /// </summary>
        public static FlowPropertyInfo GetPropertyEntity(
            Guid? parentFlowPropertyId,
            Guid parentBuildingBlockId,
            IFlowPropertyM model,
            int sortOrder,
            bool saveValue)
        {
            var entityType  = BuildingBlockEntytyTypeRegistry.GetPropertyEntityType(model.GetType());

            // Password-decrypt and data-table-source properties split into two record types
            // depending on whether the property is parameter bound or holds a direct value.
            if (entityType == FlowPropertyEnum.Function_PasswordDecryptFlowProperty)
            {
                entityType = model.PropertyType == PrineRo.Models.Constants.FlowPropertyType.ParameterBound ?
                    FlowPropertyEnum.FunctionMigration_PasswordDecryptFlowPropertyParameter
                    : FlowPropertyEnum.FunctionMigration_PasswordDecryptFlowPropertyValue; ;
            }

            if (entityType == FlowPropertyEnum.DataTable_DataTableSourceFlowProperty)
            {
                entityType = model.PropertyType == PrineRo.Models.Constants.FlowPropertyType.ParameterBound ?
                    FlowPropertyEnum.FunctionMigration_DataTableSourceFlowPropertyParameter
                    : FlowPropertyEnum.FunctionMigration_DataTableSourceFlowPropertyValue;
            }

            var templateId = (model as ITemplateId)?.TemplateId;

            // An empty template id is stored as null, so only a real template reference is kept.
            templateId = templateId != Guid.Empty ? templateId : null;

            var flowPropertyInfo = new FlowPropertyInfo
            {
                Id = model.Id,
                Type = entityType,
                Key = model.Key,
                ParentBuildingBlockId = parentBuildingBlockId,
                ParentFlowPropertyId = parentFlowPropertyId,
                Title = (model as IFlowPropertyTitledM)?.Title,
                TemplateId = templateId
            };

            if (saveValue)
            {
                (LValueEntity Value, LValueEnum LType) convertingResult;

                // Tabular range text is reshaped together with its first-row-header flag before
                // conversion, so its stored value differs from the raw editor text.
                if (model is TabularRangeFlowProperty tabularRangeFlowProperty)
                {
                    convertingResult = LSignalEntityConverter.Convert(LSignal.Create(TabularRangeHelper.Convert(model.EditorValue.AsLText.Value, tabularRangeFlowProperty.IsFirstRowHeader)));
                }
                else
                {
                    convertingResult = LSignalEntityConverter.Convert(model.EditorValue);
                }

                flowPropertyInfo.Value = convertingResult.Value;
                // ValueId is null when the converter returned no entity for an unrecognised signal
                // type.
                flowPropertyInfo.ValueId = convertingResult.Value?.Id;
                flowPropertyInfo.LType = convertingResult.LType;
            }

            if (model is IExpandable expandableModel)
            {
                flowPropertyInfo.IsExpanded = expandableModel.IsExpanded;
            }

            // Columns keep their own column index as sort order and ignore the sortOrder passed by
            // the caller.
            if (model is ColumnFlowProperty columnFlowProperty)
            {
                flowPropertyInfo.SortOrder = columnFlowProperty.ColumnIndex;
            }
            else
            {
                flowPropertyInfo.SortOrder = sortOrder;
            }

            return flowPropertyInfo;
        }

        /// <summary>
        /// Lists the property types that count as having a value even when empty or equal to their
        /// default.
        /// </summary>
        public static bool IsFieldsSpecificProperty(IFlowPropertyM model)
        {
            if (model is TextFieldFlowProperty ||
                model is DesktopElementExecutePattenBlockFlowProperty ||
                model is DesktopElementBlockFlowProperty ||
                model is WebElementBlockFlowProperty ||
                model is ColumnsBlockFlowProperty ||
                model is ColumnFlowProperty ||
                model is UseDesktopWindowMethodBlockFlowProperty ||
                model is UseDesktopWindowMethodsBlockFlowProperty ||
                model is UseUIWindowDictionaryContentBlockFlowProperty ||
                model is DictionaryContentBlockFlowProperty ||
                model is TypeTextBlockFlowProperty ||
                model is SwitchBlockFlowProperty ||
                model is FieldsBlockFlowProperty ||
                model is DatabaseBlockFlowProperty ||
                model is DataFileSourceBlockFlowProperty ||
                model is AppNameTextBlockFlowProperty ||
                model is FolderTextBlockFlowProperty ||
                model is TabularColumnsBlockFlowProperty||
                model is HttpResponseBlockFlowProperty
               )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides whether a property's value is worth saving; the checks run in order, so the
        /// parent-block and fields-specific rules win over CanHaveValue.
        /// </summary>
        public static bool HasValue(IFlowPropertyM model)
        {
            if (model.ParentBuildingBlock is CustomBuildingBlockM)
            {
                return true;
            }

            if (model.ParentBuildingBlock is GroupBuildingBlockM)
            {
                return true;
            }

            if (IsFieldsSpecificProperty(model))
            {
                return true;
            }

            if (!model.CanHaveValue)
            {
                return false;
            }

            // Null and empty signals carry nothing to migrate.
            if (model.EditorValue == null ||
                LSignal.Empty.Equals(model.EditorValue))
            {
                return false;
            }

            // A value equal to the default is skipped, since storing it adds nothing.
            if (object.Equals(model.DefaultValue, model.EditorValue))
            {
                return false;
            }

            return true;
        }
    }
}

using System;
using System.Linq;
using System.Collections.Generic;
using PrineRo.Common.Constants;
using PrineRo.Models.Models.BuildingBlocks.DesktopUIElements;

namespace PrineRo.Models.Dictionaries.Desktop
{
    /// <summary>
    /// Decides whether a desktop building block can act on an element, given the automation
    /// patterns that element exposes.
    /// </summary>
    public static class BuildingBlockSupportedMethodsDictionary
    {
        /// <summary>
        /// Types are compared by exact equality, so subclasses of a listed model and all unlisted
        /// types get false. patterns is read only for the set value, expand, collapse and toggle
        /// blocks.
        /// </summary>
        public static bool IsAnySupported(Type buildingBlockType, IEnumerable<DesktopElementPatternMethod> patterns)
        {
            // These block types work on any element, whatever patterns it reports.
            if (buildingBlockType == typeof(InvokeUIElementBuildingBlockModel))
            {
                return true;
            }
            else if (buildingBlockType == typeof(FindDesktopElementBuildingBlockModel))
            {
                return true;
            }
            else if (buildingBlockType == typeof(ClickUIElementBuildingBlockModel))
            {
                return true;
            }
            else if (buildingBlockType == typeof(GetUIElementTextBuildingBlockModel))
            {
                return true;
            }
            else if (buildingBlockType == typeof(GetUIElementNumberBuildingBlockModel))
            {
                return true;
            }
            else if (buildingBlockType == typeof(DragUIElementBuildingBlockModel))
            {
                return true;
            }
            else if (buildingBlockType == typeof(SetUIElementValueBuildingBlockModel))
            {
                // Either a settable value or a range pattern is enough.
                return patterns.Any(it => it == DesktopElementPatternMethod.SetValue || it == DesktopElementPatternMethod.Range);
            }
            else if (buildingBlockType == typeof(ExpandUIElementBuildingBlockModel))
            {
                return patterns.Any(it => it == DesktopElementPatternMethod.Expand);
            }
            else if (buildingBlockType == typeof(CollapseUIElementBuildingBlockModel))
            {
                return patterns.Any(it => it == DesktopElementPatternMethod.Collapse);
            }
            else if (buildingBlockType == typeof(ToggleUIElementBuildingBlockModel))
            {
                return patterns.Any(it => it == DesktopElementPatternMethod.Toggle);
            }
            else if (buildingBlockType == typeof(SelectUIElementBuildingBlockModel))
            {
                return true;
            }
            else if (buildingBlockType == typeof(GetUISelectionBuildingBlockModel))
            {
                return true;
            }

            return false;
        }
    }
}

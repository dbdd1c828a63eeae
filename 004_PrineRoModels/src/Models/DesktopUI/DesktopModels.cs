using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using PrineRo.Common.Abstractions;
using PrineRo.Common.Abstractions.DesktopUI;
using PrineRo.Common.Abstractions.DesktopUI.Runtime;
using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;
using PrineRo.Models.Models.Abstractions.Elements;
using Newtonsoft.Json;
using IDesktopFindConditionModel = PrineRo.Common.Abstractions.DesktopUI.IDesktopElementFindCondition;

namespace PrineRo.Models.Models.DesktopUI
{
    public class UIWindowProperties
    {
        public string WindowTitle;
        public string ParentProcessName;
        public WindowInteractionStateEnum WindowInteractionState;
        public WindowVisualStateEnum WindowVisualState;
        public bool IsModalWindow;
        public bool IsTopmostWindow;
        public bool CanWindowMaximize;
        public bool CanWindowMinimize;
    }

    public class DesktopElementInfo : DesktopElementShortInfo, IDesktopElementInfo
    {
        /// <summary>
        /// Id is still empty at this point, so every instance built this way gets a fresh Guid.
        /// Newtonsoft.Json can overwrite it afterwards through the setter.
        /// </summary>
        public DesktopElementInfo()
        {
            if (Id.Equals(Guid.Empty))
                Id = Guid.NewGuid();
        }

        /// <summary>
        /// Rect, the locations, the control type enum, the process and FindCondition are not copied
        /// and keep their defaults. Derived types copy what they need.
        /// </summary>
        public DesktopElementInfo(IDesktopElementInfo elementInfo)
        {
            Id = elementInfo.Id;
            Hash = elementInfo.Hash;
            ClickPoint = new Point(elementInfo.ClickPoint.X, elementInfo.ClickPoint.Y);
            InspectedSize = elementInfo.InspectedSize;
            ViewName = elementInfo.ViewName;
            ControlTypeName = elementInfo.ControlTypeName;
        }

        public Point ClickPoint { get; set; }
        public Size InspectedSize { get; set; }

        /// <summary>
        /// "OK" and "Button" give "OK (Button)". Type only gives "(Button)", name only gives "OK",
        /// and neither gives null. Trim removes only leading whitespace from ViewName, since the
        /// text ends with ")".
        /// </summary>
        public string GetTitle()
        {
            if (ViewName.IsNullOrEmpty() && ControlTypeName.IsNullOrEmpty())
                return null;

            if (ViewName.IsNullOrEmpty())
                return $"({ControlTypeName})";

            if (ControlTypeName.IsNullOrEmpty())
                return $"{ViewName}";

            return $"{ViewName} ({ControlTypeName})".Trim();
        }

        /// <summary>
        /// Uses Location, not LocationOnDisplay. Location (100,50) with a 40x20 Rect gives
        /// (120,60).
        /// </summary>
        public Point GetCenterPoint()
        {
            return new Point(Location.X + Rect.Width/2d, Location.Y + Rect.Height/2d);
        }

        /// <summary>
        /// The runtime geometry and lookup data are not serialized. Of this type, only Id, Hash,
        /// ClickPoint, InspectedSize and FindCondition persist.
        /// </summary>
        [JsonIgnore]
        public Point LocationOnDisplay { get; set; }

        [JsonIgnore]
        public Point Location { get; set; }
        [JsonIgnore]
        public int Display { get; set; }
        [JsonIgnore]
        public Rect Rect { get; set; }
        [JsonIgnore]
        public string Name { get; set; }
        [JsonIgnore]
        public int ProcessId { get; set; }
        [JsonIgnore]
        public ControlTypeEnum ControlTypeEnum { get; set; }
        [JsonIgnore]
        public string ControlTypeName { get; set; }
        [JsonIgnore]
        public string ViewName { get; set; }
        [JsonIgnore]
        public Dictionary<int, object> CachedProperties { get; set; }
        public IDesktopFindConditionModel FindCondition { get; set; }
    }

    public class DesktopElementShortInfo : IDesktopElementShortInfo
    {
        public Guid Id { get; set; }
        public int? Hash { get; set; }
    }

    public class DesktopItemDynamicFieldsModel : BaseItemDynamicFieldsModel<DesktopItemDynamicFieldsModel>
    {
    }

    public class DesktopStrategy : IDesktopStrategy, PrineRo.Entities.UIElements.Strategy.IStrategy
    {
        public List<IDesktopStrategyCondition> Conditions { get; set; }
        public IDesktopStrategyCondition RootCondition { get; set; }
        public string Occurrence { get; set; }

        public DesktopStrategy()
        {
            Conditions = new List<IDesktopStrategyCondition>();
        }

        /// <summary>
        /// A null nodes leaves Conditions empty. The items are added by reference, not copied.
        /// </summary>
        public DesktopStrategy(IDesktopStrategyCondition rootCondition, IEnumerable<IDesktopStrategyCondition> nodes, string occurrence = null)
            : this()
        {
            nodes?.ForEach(Conditions.Add);
            RootCondition = rootCondition;
            Occurrence = occurrence;
        }

        public void Add(IDesktopStrategyCondition condition)
        {
            Conditions.Add(condition);
        }

        public bool IsSelectedForExecute { get; set; }

        /// <summary>
        /// RootCondition must be non-null. IsSelectedForExecute is not carried over to the copy.
        /// </summary>
        public IDesktopStrategy GetCopy()
        {
            var copy = new DesktopStrategy(RootCondition.GetCopy(), Conditions?.Select(c => c.GetCopy()).ToList())
            {
                Occurrence = Occurrence
            };
            return copy;
        }

        /// <summary>
        /// Occurrence and every condition are resolved against fields. A null Conditions gives null
        /// RuntimeConditions.
        /// </summary>
        public IRuntimeDesktopStrategy GetRuntimeCopy(IReadOnlyList<IDynamicFieldsModel> fields)
        {
            var occurence = DesktopStrategyRunTimeHelper.GetRunTimeOccurrence(Occurrence, fields);
            var rootCondition = RootCondition.GetRuntimeCopy(fields);
            var conditionStrategies = Conditions?.Select(c => c.GetRuntimeCopy(fields)).ToList();
            
            var strategyModel = new RuntimeDesktopStrategies(rootCondition, conditionStrategies, occurence);
            return strategyModel;
        }
    }
}

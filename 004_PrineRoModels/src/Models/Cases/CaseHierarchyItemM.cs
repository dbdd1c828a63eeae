using PrineRo.Models.Models.Assets;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Cases
{
    /// <summary>
    /// Tree node whose UI state flags are excluded from JSON, so they reset on load. IsVisible
    /// starts as true.
    /// </summary>
    public class CaseHierarchyItemM : AssetM
    {
        private bool isSelected;
        private bool isInEdit;
        private bool isExpanded;
        private bool isVisible = true;

        [JsonIgnore]
        public bool IsSelected
        {
            get => isSelected;
            set => SetValue(ref isSelected, value, nameof(IsSelected));
        }

        [JsonIgnore]
        public bool IsInEdit
        {
            get => isInEdit;
            set => SetValue(ref isInEdit, value, nameof(IsInEdit));
        }

        [JsonIgnore]
        public bool IsExpanded
        {
            get => isExpanded;
            set => SetValue(ref isExpanded, value, nameof(IsExpanded));
        }

        [JsonIgnore]
        public bool IsVisible
        {
            get => isVisible;
            set => SetValue(ref isVisible, value, nameof(IsVisible));
        }

        [JsonIgnore]
        public bool IsRootFolder { get; set; }

        [JsonIgnore]
        public string OriginalTitle { get; set; }

        /// <summary>
        /// Records the current Title; it is virtual so derived items can record more.
        /// </summary>
        public virtual void UpdateOriginal() => OriginalTitle = Title;
    }
}

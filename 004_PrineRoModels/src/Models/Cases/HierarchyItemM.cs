using PrineRo.Models.Models.Assets;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace PrineRo.Models.Models.Cases
{
    public abstract class HierarchyItemM : AssetM
    {
        private ObservableCollection<HierarchyItemM> children;

        [JsonIgnore]
        public HierarchyItemM ParentModel { get; set; }

        [JsonIgnore]
        public bool IsInEdit { get; set; }

        public ObservableCollection<HierarchyItemM> Children
        {
            get => children;
            set
            {
                // Setting the same collection again must not subscribe the handler twice.
                if (children == value)
                {
                    return;
                }
                if (children != null)
                {
                    // Unsubscribing from the old collection keeps it from re-parenting items into
                    // this node after replacement.
                    children.CollectionChanged -= OnChildrenCollectionChanged;
                }
                children = value;
                if (children != null)
                {
                    Children.CollectionChanged += OnChildrenCollectionChanged;
                }
            }
        }

        protected HierarchyItemM()
        {
            Children = new ObservableCollection<HierarchyItemM>();
        }

        protected HierarchyItemM(AssetM model) : this()
        {
            SortOrder = model.SortOrder;
            Id = model.Id;
        }

        protected HierarchyItemM(string title, HierarchyItemM parentModel) : this()
        {
            Title = title;
            ParentModel = parentModel;
        }

        /// <summary>
        /// Only added items get a parent link; removed items keep their old ParentModel.
        /// </summary>
        private void OnChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }
            foreach (var child in e.NewItems.OfType<HierarchyItemM>())
            {
                child.ParentModel = this;
            }
        }
    }
}

using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Assets;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace PrineRo.Models.Models.DataFiles
{
    public sealed class DataFilesFolderM : DataFileHierarchyItemM, IHierarchyAsset
    {
        private ObservableCollection<DataFileHierarchyItemM> children;
        public DataFilesFolderM()
        {
            Children = new ObservableCollection<DataFileHierarchyItemM>();
        }

        public DataFilesFolderM(FolderM folder) : this()
        {
            SortOrder = folder.SortOrder;
            Id = folder.Id;
        }

        public DataFilesFolderM(string title, DataFileHierarchyItemM parent) : this()
        {
            Title = title;
            ParentModel = parent;
        }

        /// <summary>
        /// Links each added child back to this folder, so path building can walk up the tree.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }

            // Items that are not DataFileHierarchyItemM are skipped and keep no parent link.
            foreach (object item in e.NewItems)
            {
                if (item is DataFileHierarchyItemM child)
                {
                    child.ParentModel = this;
                }
            }
        }

        public bool IsRootFolder { get; set; }

        public ObservableCollection<DataFileHierarchyItemM> Children
        {
            get => children;
            set
            {
                if (children == value)
                {
                    return;
                }

                // Detach from the old collection before swapping, so it no longer re-parents into
                // this folder.
                if (children != null)
                {
                    children.CollectionChanged -= OnCollectionChanged;
                }

                children = value;
                if (children != null)
                {
                    children.CollectionChanged += OnCollectionChanged;
                }
            }
        }

        [JsonIgnore]
        IList IHierarchyAsset.Children => Children;

        /// <summary>
        /// Lazy depth-first walk: direct files first, then each subfolder's files in order.
        /// </summary>
        public IEnumerable<DataFileM> GetFiles()
        {
            foreach (var file in Children.OfType<DataFileM>())
            {
                yield return file;
            }
            foreach (var folder in Children.OfType<DataFilesFolderM>())
            {
                foreach (var file in folder.GetFiles())
                {
                    yield return file;
                }
            }
        }

        /// <summary>
        /// The topmost ancestor (no parent) is never included, so the root folder contributes no
        /// segment. Example: root/A/B with B calling returns "A/B/"; with includeDeepestFolder
        /// false it returns "A/". A root folder returns "".
        /// </summary>
        public string GetFolderPath(bool includeDeepestFolder = true)
        {
            string folderPath = "";
            for (var iter = includeDeepestFolder ? this : ParentModel; iter?.ParentModel != null; iter = iter.ParentModel)
            {
                folderPath = $"{iter.Title}/{folderPath}";
            }

            return folderPath;
        }
    }
}

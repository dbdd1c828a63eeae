using PrineRo.Common.Abstractions;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Assets;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrineRo.Models.Models.Cases
{
    /// <summary>
    /// Folder node whose Children holds cases and subfolders. Changes to Children keep child Parent
    /// links and CaseCount current.
    /// </summary>
    public sealed class CasesFolderM : CaseHierarchyItemM , IHierarchyAsset
    {
        public CasesFolderM ()
        {
            Children = new ObservableCollection <CaseHierarchyItemM> ();
        }


        /// <summary>
        /// Copies only SortOrder and Id, so Title stays unset.
        /// </summary>
        public CasesFolderM ( FolderM folder ) : this ()
        {
            SortOrder = folder.SortOrder;
            Id = folder.Id;
        }


        public CasesFolderM ( string title , CasesFolderM parent ) : this ()
        {
            Title = title;
            // Sets the backing field directly, so no Parent change notification is raised.
            this.parent = parent;
        }


        public CasesFolderM ( CasesDir dir , CasesFolderM parent ) : this ()
        {
            this.Parent = parent;

            this.Title = dir.Name;


            // Cases are added first and subfolders after them. Each Add goes through
            // OnChildrenCollectionChanged, which sets Parent and recounts.
            var builder = new List<CaseHierarchyItemM>(dir.Cases);
            builder.AddRange(dir.Folders.Select(x=>new CasesFolderM(x,this)));

            foreach (var child in builder)
            {
                children.Add ( child );
            }

        }


        [JsonIgnore]
        public string OriginalFolderPath { get; set; }

        private void OnChildrenCollectionChanged ( object sender , System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
        {
            // Only added folders get their Parent set. Cases get no parent link, and removed
            // folders keep their old Parent.
            var newItems = e.NewItems;
            if ( newItems != null )
                foreach ( var newFolder in newItems.OfType <CasesFolderM> () )
                {
                    newFolder.Parent = this;
                }
            UpdateCaseCount ();
        }


        public CasesFolderM Parent
        {
            get { return parent; }
            set { SetValue ( ref parent , value ); }
        }


        public ObservableCollection <CaseHierarchyItemM> Children
        {
            get { return children; }
            set
            {
                var currentValue = children;
                // When SetValue reports no change, the subscription is left as it is.
                if ( !SetValue ( ref children , value ) )
                    return;

                // Moves the handler from the old collection to the new one so the old collection
                // no longer drives this folder. Items already in the new collection get no Parent
                // assignment, and CaseCount is not recomputed here.
                if ( currentValue != null )
                    currentValue.CollectionChanged-= OnChildrenCollectionChanged;

                if ( children != null )
                    children.CollectionChanged += OnChildrenCollectionChanged;
            }
        }


        [JsonIgnore]
        public long CaseCount
        {
            get { return caseCount; }
            private set { SetValue ( ref caseCount , value ); }
        }


        [JsonIgnore]
        IList IHierarchyAsset.Children => children;


        [JsonIgnore]
        public IEnumerable <CasesFolderM> Folders
        {
            get { return Children.OfType <CasesFolderM> (); }
        }


        /// <summary>
        /// Builds the path from the titles of this folder and its ancestors, excluding the root and
        /// ending with a slash. Example: root, then A, then B gives "A/B/" for B. The root itself
        /// gives an empty string.
        /// </summary>
        public string GetFolderPath ()
        {
            var folderStructure = string.Empty;
            var currentFolder = this;

            while ( currentFolder?.Parent != null )
            {
                folderStructure = currentFolder.Title + "/" + folderStructure;
                currentFolder = currentFolder.Parent;
            }

            return folderStructure;
        }


        /// <summary>
        /// Counts visible cases here plus the cached CaseCount of visible subfolders. Example: 2
        /// visible cases and one visible subfolder with 3 gives 5.
        /// </summary>
        public void UpdateCaseCount ()
        {
            CaseCount = Children.Count ( c => c is CaseM && c.IsVisible ) +
                        Folders.Where ( c => c.IsVisible ).Sum ( c => c.CaseCount );

            // The first recount of a folder does not bubble up to its ancestors. Later ones, or
            // any recount after AddChild, do.
            if ( isFirstLoading )
            {
                isFirstLoading = false;
                return;
            }

            Parent?.UpdateCaseCount ();
        }


        public override void UpdateOriginal ()
        {
            base.UpdateOriginal ();
            OriginalFolderPath = GetFolderPath ();
        }


        public CasesFolderM FindContainingFolder ( CaseHierarchyItemM item )
        {
            return item != null ? FindContainingFolder ( item.Id ) : null;
        }


        /// <summary>
        /// Depth-first search that returns the first folder directly holding the id, or null if
        /// none does.
        /// </summary>
        public CasesFolderM FindContainingFolder ( Guid itemId )
        {
            return Children.Any ( c => c.Id == itemId ) ?
                           this :
                           Folders.Select ( c => c.FindContainingFolder ( itemId ) ).FirstOrDefault ( c => c != null );
        }


        public bool ContainsItem ( CaseHierarchyItemM item )
        {
            return item != null && ContainsItem ( item.Id );
        }


        /// <summary>
        /// Matches descendants only. The folder's own Id does not count.
        /// </summary>
        private bool ContainsItem ( Guid itemId )
        {
            return Children.Any ( c => c.Id == itemId ) || Folders.Any ( c => c.ContainsItem ( itemId ) );
        }


        public bool ContainsAnyCase ()
        {
            if ( Children.Any ( c => c is CaseM ) )
                return true;

            foreach ( var child in Children.Where ( c => c is CasesFolderM ) )
            {
                if ( ((CasesFolderM) child).ContainsAnyCase () )
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Cases are appended at the end. A folder is inserted just after the last existing folder
        /// so folders stay grouped ahead of later cases. Example: [F1, F2, C1] plus F3 gives [F1,
        /// F2, F3, C1]. With no folders, the insert goes at index 0.
        /// </summary>
        public void AddChild ( CaseHierarchyItemM item )
        {
            isFirstLoading = false;
            if ( item is CaseM )
            {
                Children.Add ( item );
                return;
            }

            var lastFolder = Folders.LastOrDefault ();
            var index = lastFolder != null ? Children.IndexOf ( lastFolder ) + 1 : 0;
            Children.Insert ( index , item );
        }


        public void RemoveChild ( CaseHierarchyItemM item )
        {
            if ( Children.Contains ( item ) )
                Children.Remove ( item );
        }


        /// <summary>
        /// Returns the ids of all non-folder descendants. Folder ids themselves are never included.
        /// </summary>
        public IList <Guid> GetChildsIds () {
            var result = new List<Guid>();
            if ( children == null)
                return result;

            foreach (var child in children) {
                if (child is CasesFolderM folder)
                    result.AddRange(folder.GetChildsIds());
                else
                    result.Add(child.Id);
            }

            return result;
        }


        #region Fields

        private bool isFirstLoading = true;

        private CasesFolderM parent;

        private ObservableCollection <CaseHierarchyItemM> children;

        private long caseCount;

        #endregion
    }
}

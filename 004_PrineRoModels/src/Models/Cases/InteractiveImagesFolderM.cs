using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Assets;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Cases
{
    public sealed class InteractiveImagesFolderM : InteractiveImageHierarchyItemM, IHierarchyAsset
    {
        public InteractiveImagesFolderM() { }

        public InteractiveImagesFolderM(FolderM folder) : base(folder)
        {
            IsCollection = folder.IsCollection;
        }

        public bool IsRootFolder { get; set; }
        public bool IsCollection { get; set; }

        [JsonIgnore]
        IList IHierarchyAsset.Children => Children;

        /// <summary>
        /// Yields this folder's own images first, then each subfolder's images depth-first.
        /// </summary>
        public IEnumerable<InteractiveImageM> GetImages()
        {
            foreach (var image in Children.OfType<InteractiveImageM>())
                yield return image;

            foreach (var childFolder in Children.OfType<InteractiveImagesFolderM>())
            {
                foreach (var image in childFolder.GetImages())
                    yield return image;
            }
        }

        /// <summary>
        /// Builds a path with a trailing slash that leaves out the root folder. For root &gt; A
        /// &gt; B, calling this on B gives "A/B/", or "A/" without the deepest folder; the root
        /// itself gives "".
        /// </summary>
        public string GetFolderPath(bool includeDeepestFolder = true)
        {
            var path = "";
            var folder = includeDeepestFolder ? this : ParentModel;

            while (folder?.ParentModel != null)
            {
                path = folder.Title + "/" + path;
                folder = folder.ParentModel;
            }

            return path;
        }
    }
}

using PrineRo.Common.Abstractions;
using PrineRo.Models.Models.Assets;
using Newtonsoft.Json;
using System.Collections;

namespace PrineRo.Models.Models.Abstractions.Elements
{
    public abstract class BaseElementFolderM 
        : BaseElementHierarchyItemM, IHierarchyAsset
    {
        /// <summary>
        /// Exposes Children through the non-generic interface. JsonIgnore keeps it from being
        /// serialized a second time.
        /// </summary>
        [JsonIgnore]
        IList IHierarchyAsset.Children => this.Children;

        #region Methods
        protected BaseElementFolderM()
        { }

        protected BaseElementFolderM(FolderM folderM)
            : base(folderM)
        { }

        #endregion Methods
    }
}

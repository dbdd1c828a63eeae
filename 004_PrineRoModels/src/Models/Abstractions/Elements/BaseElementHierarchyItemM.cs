using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.Cases;

namespace PrineRo.Models.Models.Abstractions.Elements
{
    /// <summary>
    /// Passes each constructor straight through to HierarchyItemM.
    /// </summary>
    public abstract class BaseElementHierarchyItemM
         : HierarchyItemM
    {
        #region Methods
        protected BaseElementHierarchyItemM()
        { }

        protected BaseElementHierarchyItemM(AssetM model)
            : base(model)
        {}

        protected BaseElementHierarchyItemM(string title, HierarchyItemM parentModel)
            : base(title, parentModel)
        { }

        #endregion Methods
    }
}
